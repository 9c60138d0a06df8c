/*
 * Checks the title, config and stage-select screens with the same click-and-wait commands. The
 * title's buttons select on a first click and load after a fade on a second. One FadeManager
 * survives scene changes, and the config sliders save the volumes. Only some stages can be picked,
 * and the pause menu sets Time.timeScale to 0 and back to 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play {

	[Fact]
	public void AFirstClickSelectsAButtonAndAClickElsewhereLetsItGo() {
		// The first click shows the button's description and tints the Distance texture green, and
		// it plays select1. A click away clears the text and turns it white again.
		string selected = Do("click 336 300");
		Assert.Contains("text \"フライングディスクをより遠くに飛ばします。\"", selected);
		Assert.Contains("text \"To throw the flying disc farther away.\"", selected);
		Assert.Contains("texture Distance x 286-386 y 270-330 colour 0.2,0.7,0.2", selected);
		Assert.Contains("> Sound select1 plays at volume 1.00", selected);
		string away = Do("click 400 500");
		Assert.DoesNotContain("text \"", away);
		Assert.Contains("texture Distance x 286-386 y 270-330 colour 1.0,1.0,1.0", away);
	}

	[Theory]
	[InlineData(80, "Tutorial")]
	[InlineData(208, "StageSelect")]
	[InlineData(336, "Distance")]
	[InlineData(464, "Endless")]
	[InlineData(592, "Timelimit")]
	[InlineData(720, "Config")]
	public void ASecondClickOnAButtonLoadsItsSceneAfterTheFade(int x, string scene) {
		Do("click " + x + " 300");
		// 0.4 seconds after the second click the title is still shown. By 0.6 seconds the new
		// scene is.
		Assert.StartsWith("== Title", Do("click " + x + " 300", "wait 0.4"));
		Assert.StartsWith("== " + scene + "\n", Do("wait 0.2"));
	}

	[Fact]
	public void AClickAgainDuringTheFadeLoadsTheSceneOnceButTheNewSceneTakesClicksAtOnce() {
		Do("click 336 300", "click 336 300");
		// A third click during the fade must not load the scene a second time.
		Assert.Single(Do("click 336 300", "wait 1").Split('\n'), l => l == "> Scene Distance loaded");
		Program.Begin();
		// Only 0.5 seconds after the load, Config's button at 400,130 already works.
		Do("click 720 300", "click 720 300", "wait 0.5");
		Assert.StartsWith("== Title", Do("click 400 130", "wait 1"));
	}

	[Fact]
	public void OneFadeManagerLastsAcrossSceneChanges() {
		FadeManager first = FadeManager.Instance;
		Do("click 720 300", "click 720 300", "wait 1", "click 400 130", "wait 1");
		Assert.Same(first, FadeManager.Instance);
		// Engine.objects must hold exactly one object with a FadeManager.
		Assert.Single(Engine.objects, o => o.GetComponent<FadeManager>() != null);
	}
}

public class ConfigTests : Play {

	[Fact]
	public void BackToTheTitleSavesTheVolumesThatTheSlidersShow() {
		// The slider spans x 400 to 666. A click at 433 is 33 of its 266 pixels, about 0.124,
		// shown as 12, and 533 gives 133/266 = 0.5, shown as 50.
		string screen = Do("click 720 300", "click 720 300", "wait 1", "click 533 460", "click 433 340");
		Assert.Contains("text \"50\"", screen);
		Assert.Contains("text \"12\"", screen);
		Assert.Contains("slider 0.12 x 400-666 y 320-360", screen);
		// Sound effects play at the second slider's 0.12.
		Assert.Contains("> Sound select2 plays at volume 0.12", Do("click 400 130"));
		Assert.Contains("> Sound select1 plays at volume 0.12", Do("wait 1", "click 80 300"));
		// Opening Config again shows the saved 50.
		Assert.Contains("text \"50\"", Do("click 720 300", "click 720 300", "click 720 300", "wait 1"));
	}
}

public class StageSelectTests : Play {

	[Fact]
	public void OnlyTheFirstStageAndThoseAfterAClearedOneCanBePicked() {
		PlayerPrefs.SetInt("ClearSTAGE001", 1);
		Program.Begin();
		string screen = Do("click 208 300", "click 208 300", "wait 1");
		// With STAGE001 cleared, STAGE002 is pickable and STAGE003 is not, and only one stage
		// carries the CLEAR mark.
		Assert.Contains("box STAGE001 at 220,542", screen);
		Assert.Contains("box STAGE002 at 310,542", screen);
		Assert.DoesNotContain("STAGE003", screen);
		Assert.Single(screen.Split('\n'), l => l.StartsWith("mesh \"CLEAR\""));
		// Clicks where no box stands load nothing. Selecting one box and then clicking another
		// only moves the selection.
		Assert.StartsWith("== StageSelect", Do("click 400 542", "click 400 542", "wait 1"));
		Assert.StartsWith("== StageSelect", Do("click 220 542", "click 310 542", "wait 1"));
		Assert.StartsWith("== STAGE002", Do("click 310 542", "wait 1"));
	}

	[Fact]
	public void TheMenuPausesTheStageSelectAndResumesIt() {
		Do("click 208 300", "click 208 300", "wait 1");
		// The menu sets the time scale to 0, and its Menu button at 400,387 sets it back to 1.
		Assert.Contains("button \"Back to Stage Select ステージ選択に戻る\" x 267-533 y 345-430", Do("click 750 560"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("button \"Menu メニュー\"", Do("click 400 387"));
		Assert.Equal(1f, Time.timeScale);
		Assert.StartsWith("== Title", Do("click 750 560", "click 400 217", "wait 1"));
	}
}
