/*
 * End-to-end checks of the gameplay scene, each run through ExampleRun as a separate process that
 * starts from given PlayerPrefs text and is fed a command script. Every script enters a level with
 * ExampleRun.Play, usually presses OK, then parks tyres, delivers columns, crashes or pauses, and
 * prints objects with show. Assertions read those printed lines in order, so Shown(name)[i] is the
 * i-th show of that object, and they also read the PlayerPrefs file the run leaves behind. A test
 * depends only on its own scripted order of commands and waits.
 */
using System;
using System.Linq;
using Xunit;

public class GamePlayTests
{
	/// <summary>
	/// The OK button of the level panel; most scripts send it before anything is timed, because the
	/// timer only starts after it.
	/// </summary>
	const string Ok = "send 0_GAME_CONTROLLER btnOk\n";

	/// <summary>
	/// Builds one "enter" command per tyre collider into the named stop trigger, all four tyres by
	/// default, so a stop counts as fully parked.
	/// </summary>
	static string Park(string stop, string tires = "TyreFL TyreFR TyreRL TyreRR")
	{
		return string.Concat(tires.Split(' ').Select(t => "enter " + t + " " + stop + "\n"));
	}

	[Fact]
	public void LevelStartPlacesItsStopTruckAndPanelThenOkStartsTheTimer()
	{
		// Prefs Level=8 unlock level 7 before Play(7), and the 2.2 s wait after OK lets the panel
		// slide away before the second batch of shows.
		ExampleRun run = new ExampleRun("Level=8\n", ExampleRun.Play(7) + "show Stop4\nshow Marker4\nshow Stop1\nshow Marker1\nshow zeeTruck\nshow LPlay7\nshow LPlay1\nshow L_X\nshow Level_X\nshow ARROW__\n" +
			Ok + "wait 2.2\nshow Level_X\nshow TimerBg\nshow Gas\nshow Timer\nshow zeeTruck\n");
		Assert.Contains("Stop4: active", run.Output);
		Assert.Contains("renderer on", run.Shown("Marker4")[0]);
		Assert.Contains("Stop1: inactive", run.Output);
		Assert.Contains("renderer off", run.Shown("Marker1")[0]);
		// Before OK the truck is placed at level 7's start and held kinematic.
		Assert.Contains("pos (698.81, -0.85, -393.28) euler (0.00, 1.50, -0.00) scale (1.00, 1.00, 1.00) kinematic", run.Shown("zeeTruck")[0]);
		Assert.Contains("LPlay7: active", run.Output);
		Assert.Contains("LPlay1: inactive", run.Output);
		Assert.Contains("sprite Level-7", run.Shown("L_X")[0]);
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("Level_X")[0]);
		// Level_X is shown twice: at the origin before OK and at y 10, out of view, after it.
		Assert.Contains("pos (0.00, 10.00, 0.00)", run.Shown("Level_X")[1]);
		Assert.Contains("pos (0.00, 1.90, 0.00)", run.Shown("TimerBg")[0]);
		Assert.Contains("RGBA(1.00, 1.00, 1.00, 1.00)", run.Shown("Gas")[0]);
		Assert.Contains("text \"02:47\"", run.Shown("Timer")[0]);
		// After OK the truck's body is no longer kinematic, so it can drive.
		Assert.Contains(" free ", run.Shown("zeeTruck")[1]);
	}

	[Fact]
	public void TimeRunningOutEndsTheGameUnlessTheLevelWasWon()
	{
		// The 76 s wait runs the level 3 timer out, and each object is shown again one second
		// later to prove nothing moves afterwards.
		const string end = "wait 76\nshow TimeOver\nshow Timer\nshow Marker3\nwait 1\nshow Timer\nshow Marker3\n";
		ExampleRun lost = new ExampleRun("Level=8\n", ExampleRun.Play(3) + Ok + end);
		Assert.Contains("pos (0.00, 0.00, 0.00)", lost.Shown("TimeOver")[0]);
		Assert.Contains("pos (0.00, 4.00, 0.00)", lost.Shown("Timer")[0]);
		// Equal lines one second apart mean the timer and the marker stopped once time was over.
		Assert.Equal(lost.Shown("Timer")[0], lost.Shown("Timer")[1]);
		Assert.Equal(lost.Shown("Marker3")[0], lost.Shown("Marker3")[1]);

		// Parking all four tyres at Stp3 before time runs out wins the level, so the same wait
		// must not bring up TimeOver.
		ExampleRun won = new ExampleRun("Level=8\n", ExampleRun.Play(3) + Ok + Park("Stp3") + end + "show LevelComplete\n");
		Assert.Contains("pos (0.00, 10.00, 0.00)", won.Shown("TimeOver")[0]);
		// After a win Marker3 keeps changing, unlike in the lost run.
		Assert.NotEqual(won.Shown("Marker3")[0], won.Shown("Marker3")[1]);
		Assert.Contains("pos (0.00, 0.00, 0.00)", won.Shown("LevelComplete")[0]);
	}

	[Fact]
	public void ParkingFillsTheBarInQuartersAndCompletesTheLevel()
	{
		// One tyre fills a quarter of the bar; entering FR and RL then leaving RL leaves two
		// tyres, a half; entering RL again with RR completes all four.
		string fill = Ok + "wait 1\n" + Park("Stp2", "TyreFL") + "wait 0.1\nshow BgBar\nshow bar\n" + Park("Stp2", "TyreFR TyreRL") + "exit TyreRL Stp2\nwait 0.1\nshow bar\n" +
			Park("Stp2", "TyreRL TyreRR") + "wait 6\nshow LevelComplete\n";
		ExampleRun newest = new ExampleRun("Level=2\n", ExampleRun.Play(2) + fill);
		Assert.Contains("RGBA(1.00, 1.00, 1.00, 1.00)", newest.Shown("BgBar")[0]);
		Assert.Contains("width:0.25", newest.Shown("bar")[0]);
		Assert.Contains("width:0.50", newest.Shown("bar")[1]);
		Assert.Contains("pos (0.00, 0.00, 0.00)", newest.Shown("LevelComplete")[0]);
		// Finishing level 2 while Level=2 was saved raises the saved level to 3.
		Assert.Contains("Level=3", newest.Prefs);

		ExampleRun older = new ExampleRun("Level=5\n", ExampleRun.Play(2) + fill);
		Assert.Contains("pos (0.00, 0.00, 0.00)", older.Shown("LevelComplete")[0]);
		// With Level=5 already saved, finishing level 2 must not lower it.
		Assert.Contains("Level=5", older.Prefs);
	}

	[Fact]
	public void LevelOneGoesThroughThreeStops()
	{
		// Each stop parks at Stp1 and waits 4 s, so Stp1 is shown after each stop is cleared.
		string stop = Park("Stp1") + "wait 4\nshow Stp1\nshow LevelComplete\n";
		ExampleRun run = new ExampleRun("Level=1\n", ExampleRun.Play(1) + Ok + "wait 1\n" + stop + stop + stop + "wait 2\nshow LevelComplete\n");
		Assert.Contains("pos (642.71, -2.65, -535.54) euler (0.00, 0.00, 0.00)", run.Shown("Stp1")[0]);
		// The same Stp1 object is moved and turned 90 degrees for the next stop instead of a new
		// one being used.
		Assert.Contains("pos (442.08, -2.65, -672.91) euler (0.00, 90.00, 0.00)", run.Shown("Stp1")[1]);
		// LevelComplete stays at y 10 after each of the three stops and only the final show, after
		// 2 more seconds, finds it at the origin.
		Assert.Equal(3, run.Shown("LevelComplete").Count(l => l.Contains("pos (0.00, 10.00, 0.00)")));
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("LevelComplete")[3]);
		Assert.Contains("Level=2", run.Prefs);
	}

	[Fact]
	public void LevelEightDeliversTheContainerTwice()
	{
		// Level 8 counts a delivery once Col1 to Col4 have all entered DeliveryPoint.
		string deliver = string.Concat(Enumerable.Range(1, 4).Select(i => "enter Col" + i + " DeliveryPoint\n"));
		ExampleRun run = new ExampleRun("Level=8\n", ExampleRun.Play(8) + Ok + "wait 1\n" + deliver + "wait 0.5\nshow Loading\nshow DeliveryPoint\nwait 2.2\nshow Timer\nshow Loading\n" +
			deliver + "wait 3\nshow Win\n");
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("Loading")[0]);
		Assert.Contains("pos (305.20, -2.65, -125.20) euler (0.00, 180.00, 0.00)", run.Shown("DeliveryPoint")[0]);
		Assert.Contains("text \"01:37\"", run.Shown("Timer")[0]);
		// After 2.2 s the Loading panel has moved off to (10, 10, 0) and the second delivery can
		// start.
		Assert.Contains("pos (10.00, 10.00, 0.00)", run.Shown("Loading")[1]);
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("Win")[0]);
	}

	[Fact]
	public void CrashAfterOkShowsGameOverOnce()
	{
		// The first wall hit comes before OK and the road hit after it; only a wall hit after OK
		// may bring GameOver to the origin.
		ExampleRun run = new ExampleRun("Level=8\n", ExampleRun.Play(2) + "hit zeeTruck Wall\nwait 1.1\nshow GameOver\n" + Ok + "wait 1.5\nhit zeeTruck Road\nwait 1.1\nshow GameOver\n" +
			"hit zeeTruck Wall\nwait 1.1\nhit zeeTruck Wall\nshow GameOver\nshow zeeTruck\nshow TimerBg\n");
		Assert.Contains("pos (0.00, 10.00, 0.00)", run.Shown("GameOver")[0]);
		Assert.Contains("pos (0.00, 10.00, 0.00)", run.Shown("GameOver")[1]);
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("GameOver")[2]);
		// Two wall hits after OK must print only one line starting with "Untagged", so the second
		// hit gives no further line.
		Assert.Single(run.Lines("Untagged"));
		Assert.Contains(" kinematic ", run.Shown("zeeTruck")[0]);
		// After the crash the truck is held kinematic again and TimerBg sits at y 4.
		Assert.Contains("pos (0.00, 4.00, 0.00)", run.Shown("TimerBg")[0]);
	}

	[Fact]
	public void PauseMenuAndMapStopAndResumeTheGame()
	{
		// The timer is shown six times: after pausing, one second later, after resuming, twice one
		// second apart with the map on, and after the map is off.
		ExampleRun run = new ExampleRun("Level=8\n", ExampleRun.Play(2) + Ok + "wait 1.5\nsend 0_GAME_CONTROLLER btnPause\nwait 1.5\nshow PauseMenu\nshow Timer\nshow Marker2\nwait 1\nshow Timer\nshow Marker2\n" +
			"send 0_GAME_CONTROLLER btnResume\nwait 1.5\nshow PauseMenu\nshow Timer\nsend 0_GAME_CONTROLLER CAM_MAP_ON\nwait 1\nshow CAM_MAP\nshow Timer\nwait 1\nshow Timer\n" +
			"send 0_GAME_CONTROLLER CAM_MAP_OFF\nwait 1\nshow CAM_MAP\nshow Timer\nsend 0_GAME_CONTROLLER btnReplay\nwait 0.1\nsend 0_GAME_CONTROLLER btnNextLevel\nwait 0.1\n" +
			"show L_X\nsend 0_GAME_CONTROLLER btnMenu\nwait 0.1\n");
		string[] timer = run.Shown("Timer");
		// The pause menu is accepted within half a unit of y 0, as it may still be settling.
		Assert.InRange(ExampleRun.Numbers(run.Shown("PauseMenu")[0], "pos")[1], -0.5f, 0.5f);
		// Equal timer and marker lines across one paused second mean pause stops both.
		Assert.Equal(timer[0], timer[1]);
		Assert.Equal(run.Shown("Marker2")[0], run.Shown("Marker2")[1]);
		Assert.Contains("pos (0.00, 10.00, 0.00)", run.Shown("PauseMenu")[1]);
		Assert.NotEqual(timer[1], timer[2]);
		Assert.Contains("CAM_MAP: active", run.Output);
		// Turning the map camera on freezes the timer just as pausing does.
		Assert.Equal(timer[3], timer[4]);
		Assert.Contains("CAM_MAP: inactive", run.Output);
		Assert.NotEqual(timer[4], timer[5]);
		// Replay shows a Unity ad and reloads the gameplay scene.
		Assert.Contains("[unityads] ad shown\n[scene] 2 2_GamePlay", run.Output);
		// Next level shows a Chartboost interstitial, prints the new level number and reloads
		// gameplay, so L_X then shows Level-3.
		Assert.Contains("[chartboost] interstitial shown at Default\n3\n[scene] 2 2_GamePlay", run.Output);
		Assert.Contains("sprite Level-3", run.Shown("L_X")[0]);
		// The menu button shows an AdMob interstitial, loads the next one and then returns to
		// scene 0.
		Assert.Contains("[admob] interstitial shown\n[admob] interstitial sample-interstitial-id loaded\n[scene] 0 0_MainMenu", run.Output);
	}

	[Fact]
	public void PassengersWalkJumpAndHide()
	{
		// Parking at level 1's first stop starts a passenger walking, after which a jumper appears
		// where the walker stopped and then hides.
		ExampleRun jumpers = new ExampleRun("Level=1\n", ExampleRun.Play(1) + Ok + "wait 1\n" + Park("Stp1") + "wait 1\nshow walker\nwait 1.1\nshow walker\nshow jumper\nwait 0.5\nshow jumper\n");
		// One second after parking the walker is about 1 unit short of its final z of -156.28.
		Assert.Equal(-155.28f, ExampleRun.Numbers(jumpers.Shown("walker")[0], "pos")[2], 0.05f);
		Assert.Contains("walker: inactive pos (481.85, -0.85, -156.28)", jumpers.Output);
		Assert.Contains("jumper: active pos (481.85, -0.85, -156.28)", jumpers.Output);
		Assert.Contains("jumper: inactive", jumpers.Output);

		ExampleRun walkers = new ExampleRun("Level=8\n", ExampleRun.Play(2) + Ok + "wait 1\n" + Park("Stp2") + "wait 3\nshow walker1\nshow walker2\nshow walker3\nshow FOR_ANIM\n");
		float z = ExampleRun.Numbers(walkers.Shown("FOR_ANIM")[0], "pos")[2];
		// Each walker's distance is its z short of FOR_ANIM's, so walker2 must have covered 1.5
		// and walker3 1.3 times what walker1 did.
		float[] walked = new[] { "walker1", "walker2", "walker3" }.Select(n => z - ExampleRun.Numbers(walkers.Shown(n)[0], "pos")[2]).ToArray();
		Assert.Equal(1.5, walked[1] / walked[0], 2);
		Assert.Equal(1.3, walked[2] / walked[0], 2);
	}

	[Fact]
	public void TagHintGrowsThenShrinksOnLevelOne()
	{
		// tag1 is still at zero scale 2 s after OK and full size by 4.1 s; tag5 is full size then
		// and back to zero 6 s later.
		ExampleRun run = new ExampleRun("Level=1\n", ExampleRun.Play(1) + Ok + "wait 2\nshow tag1\nwait 2.1\nshow tag1\nshow tag5\nwait 6\nshow tag5\n");
		Assert.Contains("scale (0.00, 0.00, 0.00)", run.Shown("tag1")[0]);
		Assert.Contains("scale (1.00, 1.00, 1.00)", run.Shown("tag1")[1]);
		Assert.Contains("scale (1.00, 1.00, 1.00)", run.Shown("tag5")[0]);
		Assert.Contains("scale (0.00, 0.00, 0.00)", run.Shown("tag5")[1]);
	}
}
