/*
 * Lazily created singleton that holds shared game state as public fields, which other scripts read
 * and write directly, such as the game-over flags and the level counters.
 */
using UnityEngine;

public class GameManager
{
	#region singleton
	private static GameManager instance = null;
	public static GameManager Instance {
		get
		{
			if (instance == null) 
			{
				instance = new GameManager();
			}
			return instance;
		}
	}

	private GameManager()
	{
	}
	#endregion

	public bool gameover = false;  
	public bool win = false;  
	public int Counter = 0;
	public bool tag = false;
	public float filling = 0;
	public bool onetime = true;
	public int barCount = 0;
	public int level1 = 0;
	public int level2 = 0;
	public int next_stop = 0;
	public bool endLevelLoadContainer = true;
	public bool ifLevelContinued = false;
	public bool b_ExitDialogEnable = false;
	public bool GAME_OVER_ONCE = false;

}
