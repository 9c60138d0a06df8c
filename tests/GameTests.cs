/*
 * Plays whole rounds of the stage, distance, endless and time-limit modes, and the music, through
 * Do, which feeds click and wait commands to the program and returns the readout after the last
 * one. Each test then checks that readout, the log lines marked with ">" and the saved values. A
 * title button is clicked twice, once to select it and once to load its scene, and a wait of 1
 * second covers the fade. Saved values set before Program.Begin are what the restarted game reads.
 */
using UnityEngine;
using Xunit;

public class StageTests : Play {

	// STAGE001, picked on the stage select.
	protected static void PlayStage() {
		// Selects and loads the stage select, then selects and loads STAGE001, whose box stands at
		// 220,542.
		Do("click 208 300", "click 208 300", "wait 1", "click 220 542", "click 220 542", "wait 1");
	}

	[Fact]
	public void AThrowThatHitsTheTargetClearsTheStage() {
		PlayStage();
		Assert.Contains("text \"CLEAR!!\"", Do("click 400 332", "wait 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("ClearSTAGE001"));
	}

	[Fact]
	public void AThrowThatMissesFailsTheStage() {
		PlayStage();
		Assert.Contains("text \"Failure...\"", Do("click 100 300", "wait 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("ClearSTAGE001"));
	}

	[Fact]
	public void AHitAsTheMenuOpensStillShowsTheResultAndItsButtons() {
		PlayStage();
		// Going by the test's name, the 0.26-second wait lets the menu click at 750,560 come as
		// the hit lands. The result must still show with the menu open, and 600,237 must then lead
		// back to the stage select.
		Do("click 400 332", "wait 0.26");
		Assert.Contains("text \"CLEAR!!\"", Do("click 750 560", "wait 0.1"));
		Assert.StartsWith("== StageSelect", Do("click 600 237", "wait 1"));
	}

	[Fact]
	public void GoToNextStageLoadsTheNextStageButIsNotOfferedOnTheLast() {
		PlayStage();
		Do("click 400 332", "wait 1");
		Assert.StartsWith("== STAGE002", Do("click 600 105", "wait 1"));
		// Clearing STAGE039 makes STAGE040 pickable after the restart. Its box is the one at
		// 580,58, and as the last stage it offers no Next Stage button.
		PlayerPrefs.SetInt("ClearSTAGE039", 1);
		Program.Begin();
		Do("click 208 300", "click 208 300", "wait 1", "click 580 58", "click 580 58", "wait 1");
		string last = Do("click 400 332", "wait 1");
		Assert.Contains("text \"STAGE040\"", last);
		Assert.Contains("text \"CLEAR!!\"", last);
		Assert.DoesNotContain("Next Stage", last);
	}
}

public class DistanceTests : Play {

	[Fact]
	public void AThrowAfterGoScoresHowFarItFlewAndTheBestLastsToTheNextStart() {
		// The wait of 1.2 seconds comes after the fade and before the throw.
		Do("click 336 300", "click 336 300", "wait 1", "wait 1.2");
		// Half a second into the flight the score reads 9m. When the flight ends it reads 24m, and
		// the "!" marks the first result as a new best.
		Assert.Contains("text \"SCORE : 9m\"", Do("click 400 450", "wait 0.5"));
		string result = Do("wait 1");
		Assert.Contains("text \"RESULT\"", result);
		Assert.Contains("text \"HISCORE! : 24m\"", result);
		// Setting the path reloads the values from the file, so the next check sees only what Save
		// wrote to it, as a fresh start would.
		PlayerPrefs.path = PlayerPrefs.path;
		Program.Begin();
		Assert.Contains("text \"HISCORE : 24m\"", Do("click 336 300", "click 336 300", "wait 2"));
		string shorter = Do("click 400 100", "wait 1");
		Assert.Contains("text \"SCORE : 2m\"", shorter);
		// The leaderboard report still carries the best of 24, not the later throw of 2m.
		Assert.Contains("> LeaderBoard 1589: best 24", Do("click 600 237"));
	}

	[Fact]
	public void NoDiscIsThrownWhileTheMenuPausesTheGame() {
		Do("click 336 300", "click 336 300", "wait 1", "wait 1.2", "click 750 560");
		// With the menu open, a click on the field throws nothing. The click at 400,472 closes the
		// menu, and after that the same click throws.
		Assert.DoesNotContain("FlyingDisc", Do("click 100 300"));
		Assert.Contains("button \"Menu メニュー\"", Do("click 400 472"));
		Assert.Contains("box FlyingDisc(Clone)", Do("click 100 300"));
	}

	[Fact]
	public void ARoundThatEndsAsTheMenuOpensStillShowsTheResultAndItsButtons() {
		// Going by the test's name, the wait of 1.22 seconds ends the round as the menu opens.
		// 200,237 retries and loads Distance again.
		Do("click 336 300", "click 336 300", "wait 1", "wait 1.2", "click 400 450", "wait 1.22");
		Assert.Contains("text \"RESULT\"", Do("click 750 560", "wait 0.1"));
		Assert.Contains("> Scene Distance loaded", Do("click 200 237", "wait 1"));
	}
}

public class EndlessTests : Play {

	[Fact]
	public void AMissAsTheMenuOpensStillEndsTheGameWithItsButtons() {
		Do("click 464 300", "click 464 300", "wait 1", "wait 3", "click 100 300", "wait 0.4");
		Assert.Contains("text \"GAME OVER\"", Do("click 750 560", "wait 0.1"));
		Assert.Contains("> Scene Endless loaded", Do("click 200 237", "wait 1"));
	}

	[Fact]
	public void EachHitAddsOneAndAMissEndsTheGame() {
		Do("click 464 300", "click 464 300", "wait 1");
		// A click within the first second after the fade throws no disc. That is why the hit at
		// 400,332 below waits 2 seconds more first.
		string early = Do("click 100 300", "wait 1");
		Assert.DoesNotContain("FlyingDisc", early);
		Assert.DoesNotContain("GAME OVER", early);
		Assert.Contains("text \"SCORE : 1\"", Do("wait 2", "click 400 332", "wait 1"));
		string over = Do("click 100 300", "wait 1");
		Assert.Contains("text \"GAME OVER\"", over);
		Assert.Contains("text \"HISCORE! : 1\"", over);
		Assert.Contains("> LeaderBoard 1572: best 1, play count 1", Do("click 600 237"));
		// Retry reloads Endless with the best of 1 kept and the score set back to 0.
		string retry = Do("click 200 237", "wait 1");
		Assert.StartsWith("== Endless", retry);
		Assert.Contains("text \"HISCORE : 1\"", retry);
		Assert.Contains("text \"SCORE : 0\"", retry);
	}
}

public class TimelimitTests : Play {

	[Fact]
	public void HitsCountUntilTimeIsUpAndAMissCostsNothing() {
		Do("click 592 300", "click 592 300", "wait 1", "wait 3");
		Assert.Contains("text \"SCORE : 1\"", Do("click 400 332", "wait 1"));
		string miss = Do("click 100 300", "wait 1");
		Assert.Contains("text \"SCORE : 1\"", miss);
		Assert.DoesNotContain("FlyingDisc", miss);
		// Time is up appears between 24 and 28 seconds after the miss's readout, and the miss left
		// the score at 1.
		Assert.DoesNotContain("Time is up", Do("wait 24"));
		Assert.Contains("text \"Time is up\"", Do("wait 4"));
	}
}

public class SoundTests : Play {

	[Fact]
	public void MusicPlaysAtTheSavedVolumeAcrossScenesUntilAScreenStopsIt() {
		// Saved before the restart so that the game reads a music volume of 0.5.
		PlayerPrefs.SetFloat("VolumeBGM", 0.5f);
		Program.Begin();
		Assert.Contains("> Sound maguma plays at volume 0.50, looped", Do("click 464 300", "click 464 300", "wait 1"));
		Do("wait 3", "click 750 560");
		// Going back to the title through the menu's 400,130 leaves the music playing. Loading the
		// stage select stops it.
		string title = Do("click 400 130", "wait 1");
		Assert.StartsWith("== Title", title);
		Assert.DoesNotContain("stops", title);
		Assert.Contains("> Sound maguma stops", Do("click 208 300", "click 208 300", "wait 1"));
	}
}
