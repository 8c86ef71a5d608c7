/*
 * Menu, level-select, ad and menu-effect checks, nearly all as scripted ExampleRun processes whose
 * printed lines, scene loads and leftover PlayerPrefs are asserted. Scripts send button messages
 * to MainMenu or LevelSelect, press keys, wait and show objects, then compare positions,
 * rotations, scales and colours sampled over time. One test instead calls TsAdsManager in-process
 * and captures Console output directly.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuSlidesInButtonsAndPlayLoadsLevelSelect()
	{
		// Two seconds let the buttons slide in to x 1.89; btnFun opens the developer page and
		// btnRate the store page.
		ExampleRun run = new ExampleRun("", "wait 2\nshow play\nshow rateUs\nsend MainMenu btnFun\nsend MainMenu btnRate\nsend MainMenu btnPlay\nwait 0.1\n");
		Assert.Equal(1.89f, ExampleRun.Numbers(run.Shown("play")[0], "pos")[0], 2);
		Assert.Equal(1.89f, ExampleRun.Numbers(run.Shown("rateUs")[0], "pos")[0], 2);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample%20Games%20Five&hl=en", run.Output);
		Assert.Contains("OpenURL market://details?id=com.samplegames.truckdelivery", run.Output);
		Assert.Contains("[scene] 1 1_LevelSelect", run.Output);
	}

	[Fact]
	public void ExitDialogBlocksPlayAndRateUntilNoAndYesQuits()
	{
		// Escape opens the exit dialog; while it is up, play and rate must do nothing, and after
		// No the dialog slides back down to y -6.
		ExampleRun run = new ExampleRun("", "key Escape\nwait 1.6\nshow Dialog\nsend MainMenu btnPlay\nsend MainMenu btnRate\nwait 0.1\n" +
			"send MainMenu btnNo\nwait 1.4\nshow Dialog\nsend MainMenu btnRate\nsend MainMenu btnYes\nshow Dialog\n");
		Assert.Contains("pos (0.00, 0.00, 0.00)", run.Shown("Dialog")[0]);
		Assert.Contains("pos (0.00, -6.00, 0.00)", run.Shown("Dialog")[1]);
		Assert.DoesNotContain("[scene] 1", run.Output);
		// Only the rate press after No reaches the store page, so exactly one such line appears.
		Assert.Single(run.Lines("OpenURL market://details"));
		Assert.EndsWith("Quit\n", run.Output);
		// Yes quits before the last show runs, so only two Dialog lines are printed and the output
		// ends with Quit.
		Assert.Equal(2, run.Shown("Dialog").Length);
	}

	[Fact]
	public void LevelSelectUnlocksLevelOneOnFirstRunAndPlaysIt()
	{
		// Empty prefs stand for a first run; btnPlay 1 is sent twice 0.3 s apart to check that the
		// second press adds nothing.
		ExampleRun run = new ExampleRun("", "send MainMenu btnPlay\nwait 1.5\nshow u1\nshow u2\nshow lve4\nshow l4\nsend LevelSelect btnPlay 1\nwait 0.3\nsend LevelSelect btnPlay 1\nwait 1.2\n");
		Assert.Contains("Level=1", run.Prefs);
		Assert.Contains("u1: inactive", run.Output);
		Assert.Contains("u2: active", run.Output);
		// l4 and lve4 must sit at the same position.
		Assert.Equal(ExampleRun.Numbers(run.Shown("l4")[0], "pos"), ExampleRun.Numbers(run.Shown("lve4")[0], "pos"));
		// The double press still shows only one interstitial.
		Assert.Single(run.Lines("[admob] interstitial shown"));
		Assert.Contains("levelConditions=1", run.Prefs);
		Assert.Contains("[scene] 2 2_GamePlay", run.Output);
	}

	[Fact]
	public void LockedLevelIsRefusedAndEscapeGoesBackToTheMenu()
	{
		// With Level=2 saved, level 3 is locked, so pressing it shows no ad, writes no
		// levelConditions and loads no gameplay.
		ExampleRun run = new ExampleRun("Level=2\n", "send MainMenu btnPlay\nwait 0.1\nsend LevelSelect btnPlay 3\nwait 1.5\nkey Escape\nwait 0.1\n");
		Assert.DoesNotContain("[admob] interstitial shown", run.Output);
		Assert.DoesNotContain("levelConditions", run.Prefs);
		Assert.DoesNotContain("[scene] 2", run.Output);
		// Two menu loads: the one at start and the one Escape brings from level select.
		Assert.Equal(2, run.Lines("[scene] 0 0_MainMenu").Length);
	}

	[Fact]
	public void AdsAreSetUpOnceAndShownOnDemand()
	{
		// The AdsManager messages are sent directly; Play(1) is then done twice with a replay and
		// a return to the menu in between.
		ExampleRun run = new ExampleRun("Level=1\n", "wait 0.1\nsend AdsManager HideAdmob\nsend AdsManager VisibleAdmob\nsend AdsManager LoadMoreFun\n" +
			ExampleRun.Play(1) + "send 0_GAME_CONTROLLER btnReplay\nwait 0.1\nsend 0_GAME_CONTROLLER btnMenu\nwait 0.1\n" + ExampleRun.Play(1));
		foreach (string setUp in new[] { "[admob] banner sample-banner-id loaded at Top", "[unityads] initialized sample-unity-id", "[chartboost] interstitial cached at Default" })
			Assert.Single(run.Lines(setUp));
		Assert.Contains("[admob] banner hidden\n[admob] banner shown\n", run.Output);
		Assert.Contains("OpenURL market://search?q=pub:Sample Games Five", run.Output);
		Assert.Single(run.Lines("[unityads] ad shown"));
		Assert.Equal(2, run.Lines("[scene] 0").Length);
		// Three interstitials: one from each of the two level-select plays and one from the menu
		// button.
		Assert.Equal(3, run.Lines("[admob] interstitial shown").Length);
	}

	[Fact]
	public void UnityAdFallsBackToTheInterstitialWhenNotReady()
	{
		TsAdsManager.InitializeAdmobInterstitial();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is redirected so the ad log of this in-process call can be compared
		// exactly, then restored before asserting.
		Console.SetOut(output);
		TsAdsManager.ShowUnityAd();
		Console.SetOut(console);
		Assert.Equal("[admob] interstitial shown\n[admob] interstitial  loaded\n", output.ToString());
	}

	[Fact]
	public void BackgroundMusicLivesOnThroughSceneLoads()
	{
		// BgSound must still exist after going into level select and after Escape back to the
		// menu.
		ExampleRun run = new ExampleRun("", "send MainMenu btnPlay\nwait 0.1\nshow BgSound\nkey Escape\nwait 0.1\nshow BgSound\n");
		Assert.Equal(2, run.Shown("BgSound").Length);
		Assert.Equal(2, run.Lines("[scene] 0").Length);
	}

	[Fact]
	public void MenuEffectsMoveAsTheirCommentsSay()
	{
		// Forty samples 0.06 s apart cover 2.4 s of the looping button effects.
		string samples = string.Concat(Enumerable.Repeat("wait 0.06\nshow rateUs\nshow tapToPlay\nshow play\n", 40));
		ExampleRun run = new ExampleRun("", "wait 0.98\nshow collision\nshow partical1\nshow clouds\nshow wheel\nshow gear\nshow bg\n" + samples +
			"show title\nsend MainMenu btnPlay\nwait 0.1\nshow bgLevels\n");
		Assert.All(new[] { "collision", "partical1" }, n => Assert.Contains("playing renderer on order 50", run.Shown(n)[0]));
		Assert.Contains("pos (-2.94, 3.00, 0.00)", run.Shown("clouds")[0]);
		// 176.40 equals 180 degrees per second over the 0.98 s waited.
		Assert.Contains("euler (0.00, 0.00, 176.40)", run.Shown("wheel")[0]);
		Assert.Contains("euler (0.00, 0.00, -14.60)", run.Shown("gear")[0]);
		Assert.Contains("offset (0.10, 0.00)", run.Shown("bg")[0]);
		float[] swing = run.Shown("rateUs").Select(l => ExampleRun.Numbers(l, "euler")[2]).ToArray();
		// rateUs swings past 4 degrees either way but never beyond 5.
		Assert.True(swing.Min() < -4 && swing.Max() > 4 && swing.All(z => Math.Abs(z) <= 5.001f));
		// tapToPlay's alpha takes only the values 0 and 1, so it blinks rather than fades.
		Assert.Equal(new float[] { 0, 1 }, run.Shown("tapToPlay").Select(l => ExampleRun.Numbers(l, "color")[3]).Distinct().OrderBy(a => a));
		// The play button's pulse peaks between 1.1 and 1.14 times its scale.
		Assert.InRange(run.Shown("play").Max(l => ExampleRun.Numbers(l, "scale")[0]), 1.1f, 1.14f);
		Assert.Contains("title: active pos (0.00, 2.50, 0.00) euler (0.00, 0.00, -10.00) scale (1.00, 1.00, 1.00)\n", run.Output);
		Assert.Contains("offset (0.00, 0.00)", run.Shown("bgLevels")[0]);
	}

	[Fact]
	public void ArrowsBobSpinAndPointAtTheStop()
	{
		// Eight samples 0.1 s apart are taken in level select before level 2 is played.
		string samples = string.Concat(Enumerable.Repeat("wait 0.1\nshow arrowDown\nshow arrowLeft\n", 8));
		ExampleRun run = new ExampleRun("Level=2\n", "send MainMenu btnPlay\nwait 0.04\n" + samples + "send LevelSelect btnPlay 2\nwait 2.98\nshow ARROW__\nshow Stp2\nshow Marker2\nwait 1\nshow Marker2\n");
		float[] ys = run.Shown("arrowDown").Select(l => ExampleRun.Numbers(l, "pos")[1]).ToArray();
		float[] xs = run.Shown("arrowLeft").Select(l => ExampleRun.Numbers(l, "pos")[0]).ToArray();
		// arrowDown bobs within y 1.3 to 1.5, dipping below 1.32 and rising again by the last
		// sample; arrowLeft does the same in x from 4.5 to 4.7.
		Assert.True(ys.Min() < 1.32f && ys.All(y => y >= 1.3f && y <= 1.5f) && ys.Last() > ys.Min());
		Assert.True(xs.Max() > 4.68f && xs.All(x => x >= 4.5f && x <= 4.7f) && xs.Last() < xs.Max());
		Assert.DoesNotContain(run.Shown("arrowDown").Concat(run.Shown("arrowLeft")), l => !l.Contains(", 0.00) euler"));
		string arrow = run.Shown("ARROW__")[0];
		float[] from = ExampleRun.Numbers(arrow, "pos"), to = ExampleRun.Numbers(run.Shown("Stp2")[0], "pos");
		// The arrow's yaw must equal atan2 of the x and z offsets to Stp2, in degrees, so it
		// points at the stop.
		Assert.Equal(Math.Atan2(to[0] - from[0], to[2] - from[2]) * 180 / Math.PI, ExampleRun.Numbers(arrow, "euler")[1], 1);
		Assert.InRange(ExampleRun.Numbers(arrow, "scale")[0], 0.98f, 1f);
		// Marker2's yaw drops by 95 degrees over one second.
		Assert.Equal(-95f, ExampleRun.Numbers(run.Shown("Marker2")[1], "euler")[1] - ExampleRun.Numbers(run.Shown("Marker2")[0], "euler")[1], 1);
	}

	[Fact]
	public void DragMovesTheObjectWithThePointer()
	{
		// The drag goes from screen (100, 100) to (300, 250); the (2, -1.5) result fits 0.01 unit
		// per pixel with screen y flipped.
		ExampleRun run = new ExampleRun("", "mouse down dragTruck 100 100\nmouse drag dragTruck 300 250\nmouse up dragTruck 300 250\nshow dragTruck\n");
		Assert.Contains("dragTruck: ActionDownEvent\ndragTruck: ActionMoveEvent\ndragTruck: ActionUpEvent\n", run.Output);
		Assert.Contains("pos (2.00, -1.50, 0.00)", run.Shown("dragTruck")[0]);
	}
}
