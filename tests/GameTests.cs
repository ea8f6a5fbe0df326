/*
 * Drives the game's scenes through xUnit facts that load a scene, advance time with Run, set the
 * static Input fields and then assert on scene objects and on progress kept in the User singleton.
 * The constructor runs before each fact and calls Register, clears PlayerPrefs and releases the
 * mouse button. Play, OpenStageList and Portal set up a stage, the stage list or a portal touch,
 * so each fact can focus on one behaviour. The first facts follow ordinary sessions, and the later
 * ones pin edge rules such as clamping and ignored reloads.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using LinePuzzle;
using LinePuzzle.Common;
using Xunit;
using static Scenes;

// The engine's state is static: every test is in this one class, so they run one at a time.
public class GameTests
{
	/// <summary>
	/// Read once when the class loads, so every fact seeds and checks coins, theme levels and stage
	/// coin results through this one reference.
	/// </summary>
	static User user = Singleton<User>.Instance;

	/// <summary>
	/// xUnit builds a new instance for each fact, so this runs before every one; it keeps saved
	/// keys or a held button from one fact out of the next.
	/// </summary>
	public GameTests()
	{
		Register();
		PlayerPrefs.DeleteAll();
		Input.mouseHeld = false;
	}

	/// <summary>
	/// The stage is chosen before SampleScene loads so the scene starts on it, and 0.1 seconds of
	/// time pass before the camera is returned; Play(7) picks a stage that has no GameStage.
	/// </summary>
	static MainCamera Play(int stage = 0)
	{
		GameInfo.SetCurrentStage(stage);
		SceneManager.LoadScene("SampleScene");
		Run(0.1f);
		return Find<MainCamera>("Main Camera");
	}

	static StageList OpenStageList()
	{
		SceneManager.LoadScene("Main");
		// The list is shown before its StageList component is looked up, so the facts can read its
		// stage entries.
		GameObject.Find("StageList").SetActive(true);
		return Find<StageList>("StageList");
	}

	static Transform Portal(MainCamera main, int index, GameObject visitor)
	{
		// Portals are children of the stage's "Portals" object; the facts treat child 0 and child
		// 1 as a pair, and the second is where the first sends things.
		Transform portal = main.stageSelector.currentStage.transform.Find("Portals").GetChild(index);
		Touch(portal.gameObject, visitor, true);
		return portal;
	}

	[Fact]
	public void SplashLoadsMainAfterThreeSeconds()
	{
		SceneManager.LoadScene("Splash");
		// At 2.9 seconds Main's Panel is still absent; 0.3 seconds more passes the three-second
		// mark and it appears.
		Run(2.9f);
		Assert.Null(GameObject.Find("Panel"));
		Run(0.3f);
		Assert.NotNull(GameObject.Find("Panel"));
	}

	[Fact]
	public void CarouselShowsTheSelectedTheme()
	{
		// Level 10 of 20 gives the label "10", a bar fill of 0.5 and the bar icon at x -40.
		user.SetThemeLevel(0, 10);
		SceneManager.LoadScene("Main");
		Run(0.1f);
		StagePanelManager locked = Find<StagePanelManager>("Card1");
		Assert.Equal(("korea", "lesser", "10", 0.5f, -40f), (Find<UILabel>("Name").text, Find<UILabel>("Target").text, Find<UILabel>("current").text, Find<UISprite>("bar_fill").fillAmount, GameObject.Find("barIcon").transform.localPosition.x));
		// Card1 is the second theme, which is locked: it shows the locked sprite and the lock,
		// hides the start button, and is scaled to 0.7 and lowered to y -60.
		Assert.Equal(("egypt-locked", true, false, 0.7f, -60f), (locked.stageSprite.spriteName, locked.lockObj.activeSelf, locked.startBtnObj.activeSelf, locked.transform.localScale.x, locked.transform.localPosition.y));
		// Moving the clip offset by 400 scrolls to the next card; after a frame the name reads
		// egypt and the locked label replaces the progress.
		Find<UIPanel>("Panel").clipOffset = new Vector2(400, 0);
		Run(0.1f);
		Assert.Equal(("egypt", true, false), (Find<UILabel>("Name").text, GameObject.Find("lockedLabel").activeSelf, GameObject.Find("progress").activeSelf));
	}

	[Fact]
	public void StageListOpensStagesBelowTheThemeLevel()
	{
		user.Coin = 7;
		// With a 2-coin result on stage 0, the theme level reads 1 once the list is open.
		user.SetStageCoinResult(0, 0, 2);
		Stage[] stages = OpenStageList().stageList;
		Assert.Equal((1, "7"), (user.GetThemeLevel(0), Find<UILabel>("UserCoin").text));
		// Stage 0 is open, with its button enabled and its lock hidden; 2 earned coins put the win
		// sprite on slot 1 and leave slot 2 null.
		Assert.Equal(("1", "stageList-box", true, false, 0.8745098f, "stageList-win", null), (stages[0].stageLabel.text, stages[0].border.spriteName, stages[0].stageBtn.enabled, stages[0].lockImg.enabled, stages[0].stageLabel.color.g, stages[0].coinList[1].spriteName, stages[0].coinList[2].spriteName));
		// Entry 19 is labelled "20", so labels count from one; entry 1 is above the level and is
		// locked.
		Assert.Equal(("20", "none-pass-map", false, true), (stages[19].stageLabel.text, stages[1].border.spriteName, stages[1].stageBtn.enabled, stages[1].lockImg.enabled));
	}

	[Fact]
	public void ChoosingAStageLoadsIt()
	{
		// The saved stage comes out as 2, the list position, and the game scene with its Main
		// Camera loads.
		OpenStageList().stageList[2].GoStage(3);
		Assert.Equal(2, GameInfo.GetCurrentStage());
		Assert.NotNull(GameObject.Find("Main Camera"));
	}

	[Fact]
	public void StageSetupShowsTheCurrentStage()
	{
		// A sound value of 0 makes the camera's audio source start muted.
		PlayerPrefs.SetInt("sound", 0);
		MainCamera main = Play();
		GameStage stage = main.stageSelector.currentStage;
		Assert.Equal((0, true, false, true, false), (stage.Stage, stage.gameObject.activeSelf, main.stageSelector.transform.GetChild(2).gameObject.activeSelf, stage.tutorialFinger.activeSelf, stage.startPosition.activeSelf));
		Assert.Equal((new Color(0.5f, 0.8f, 1), true, false), (stage.GetComponentsInChildren<UnityEngine.Tilemaps.Tilemap>()[0].color, GameObject.Find("korea").activeSelf, GameObject.Find("egypt").activeSelf));
		// The ball starts at (-4, 3) with a full pen of 1 and a coin label of "0".
		Assert.Equal((new Vector3(-4, 3), 1f, "0", true), (main.ballObj.transform.position, main.penSlider.value, main.coinUI.coinLabel.text, main.audioSource.mute));
	}

	[Fact]
	public void DrawingALineSpendsThePenAndStartsTheBall()
	{
		MainCamera main = Play();
		// A press hides the tutorial finger after one frame; moving to (3, 4) and then releasing
		// completes the line.
		Input.mouseHeld = true;
		Run(0.1f);
		Assert.False(main.stageSelector.currentStage.tutorialFinger.activeSelf);
		Input.mousePosition = new Vector3(3, 4);
		Run(0.1f);
		Input.mouseHeld = false;
		Run(1.1f);
		GameObject line = GameObject.Find("Line(Clone)");
		// The line has two points, the pen drops from 1 to 0.75 and the ball's gravity turns on at
		// 1.
		Assert.Equal((2, 0.75f, 1f), (line.GetComponent<LineRenderer>().positionCount, main.penSlider.value, main.ballObj.GetComponent<Rigidbody2D>().gravityScale));
		Assert.InRange(line.transform.position.y, -0.1f, -0.0001f);
		// The line sits a little below zero, and its collider point is 4 plus that offset, so an
		// offset of -0.05 gives 3.95.
		Assert.Equal(4 + line.transform.position.y, line.GetComponent<EdgeCollider2D>().points[1].y, 4);
	}

	[Fact]
	public void BallMeetsBoxAndCoin()
	{
		MainCamera main = Play();
		Meet(main, "Box");
		// Meet returns the object it touched; the Box leaves the ball moving right at an x
		// velocity of 1.
		Assert.Equal(1f, main.ballObj.GetComponent<Rigidbody2D>().velocity.x);
		Assert.False(Meet(main, "Coin").activeSelf);
		main.PlayerVisibleOff();
		Assert.False(main.ballObj.activeSelf);
	}

	[Fact]
	public void PortalsSendBallAndStoneToTheSibling()
	{
		MainCamera main = Play();
		GameObject stone = main.stageSelector.currentStage.transform.Find("Stone").gameObject;
		Transform exit = Portal(main, 0, main.ballObj).parent.GetChild(1);
		// At 0.2 seconds the character is partly faded; by 0.5 seconds it sits on the exit at full
		// alpha and a scale of 1.
		Run(0.2f);
		Assert.InRange(main.player.character.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
		Run(0.3f);
		Assert.Equal((exit.position, 1f, 1f), (main.ballObj.transform.position, main.player.character.GetComponent<SpriteRenderer>().color.a, main.player.character.transform.localScale.x));
		Assert.True(exit.eulerAngles.z > 0);
		// A stone sent through the same portal lands on the same exit.
		Portal(main, 0, stone);
		Run(0.5f);
		Assert.Equal(exit.position, stone.transform.position);
	}

	[Fact]
	public void MovingBlockSwingsInTheTilemapsTint()
	{
		MovingBlock block = Play().stageSelector.currentStage.GetComponentsInChildren<MovingBlock>()[0];
		Assert.Equal(new Color(0.5f, 0.8f, 1), block.GetComponentsInChildren<SpriteRenderer>()[0].color);
		// After 0.9 seconds the block is past x 1.5, and a second later it has moved back left.
		Run(0.9f);
		float right = block.transform.position.x;
		Run(1);
		Assert.True(right > 1.5f && block.transform.position.x < right);
	}

	[Fact]
	public void WinShowsThePopupAndSavesProgress()
	{
		MainCamera main = Play();
		Meet(main, "Coin");
		Vector3 goal = Meet(main, "Finish").transform.position;
		// The popup stays hidden at 1.4 seconds and shows by 1.6; the collected coin gives the
		// label "1", theme level 2 and a stage result of 1.
		Run(1.4f);
		Assert.False(main.successPopup.activeSelf);
		Run(0.2f);
		Assert.Equal((goal, true, "1", 2, 1), (main.player.character.transform.position, main.successPopup.activeSelf, main.successWindow.getCoinLbl.text, user.GetThemeLevel(0), user.GetStageCoinResult(0, 0)));
	}

	[Fact]
	public void DeathShowsTheLoseWindowAndRetryReloads()
	{
		MainCamera main = Play();
		Player ball = main.player;
		Meet(main, "Enemy");
		// On death the bomb plays, the character hides and gravity stops; the lose window opens
		// between 0.9 and 1.1 seconds.
		Assert.Equal((true, false, 0f), (ball.bombAnimation.activeSelf, ball.character.activeSelf, ball.GetComponent<Rigidbody2D>().gravityScale));
		Run(0.9f);
		Assert.False(main.loseWindow.gameObject.activeSelf);
		Run(0.2f);
		Assert.True(main.loseWindow.gameObject.activeSelf);
		// RetryStage hides the window and the bomb and puts a new Player in main.player.
		Find<Retry>("Retry").RetryStage();
		Assert.Equal((false, false), (main.loseWindow.gameObject.activeSelf, main.player.bombAnimation.activeSelf));
		Assert.NotSame(ball, main.player);
	}

	[Fact]
	public void ReloadRebuildsBallStageAndLines()
	{
		MainCamera main = Play();
		GameObject ball = main.ballObj;
		GameStage stage = main.stageSelector.currentStage;
		Meet(main, "Coin");
		// A press and a release draw a line for the reload to clear.
		Input.mouseHeld = true;
		Run(0.1f);
		Input.mouseHeld = false;
		Run(0.1f);
		// OnReload replaces the ball and the stage: gravity goes back to 0 at the start point, and
		// the collected coin and the finger come back.
		main.OnReload();
		Assert.NotSame(ball, main.ballObj);
		Assert.NotSame(stage, main.stageSelector.currentStage);
		Assert.Equal((0f, new Vector3(-4, 3), true, true), (main.ballObj.GetComponent<Rigidbody2D>().gravityScale, main.ballObj.transform.position, main.stageSelector.currentStage.transform.Find("Coin").gameObject.activeSelf, main.stageSelector.currentStage.tutorialFinger.activeSelf));
		Assert.Null(GameObject.Find("Line(Clone)"));
	}

	[Fact]
	public void FinishedAdAddsFiveCoins()
	{
		// The ad adds 5 coins, so 3 becomes 8.
		user.Coin = 3;
		Play().ShowRewardedAd();
		Assert.Equal(8, user.Coin);
	}

	[Fact]
	public void SettingButtonOpensAndClosesTheWindow()
	{
		SceneManager.LoadScene("Main");
		Setting setting = Find<Setting>("SettingButton");
		// Each GoSetting call flips the window between shown and hidden.
		setting.GoSetting();
		Assert.True(setting.settingWindow.activeSelf);
		setting.GoSetting();
		Assert.False(setting.settingWindow.activeSelf);
	}

	[Fact]
	public void ShopShowsThePriceAndTakesTheAgreement()
	{
		SceneManager.LoadScene("Main");
		Find<Shop>("ShopButton").GoShop();
		GameObject.Find("PurchaseAgreement").SetActive(true);
		// Console output is captured while PurchaseAgree runs and restored before the asserts,
		// which expect the price "400" and the logged text "agree".
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Find<PurchaseAgreement>("PurchaseAgreement").PurchaseAgree();
		Console.SetOut(console);
		Assert.Equal(("400", "agree"), (Find<UILabel>("Price").text, log.ToString().Trim()));
	}

	[Fact]
	public void BackLoadsMain()
	{
		Play().OnBack();
		Assert.NotNull(GameObject.Find("Panel"));
	}

	// The rules under those sessions.

	[Fact]
	public void SuccessNeverLowersTheLevelOrTheBestCoinCount()
	{
		// A success with no coins keeps the level at 5 and the best coin count at 3.
		user.SetThemeLevel(0, 5);
		user.SetStageCoinResult(0, 0, 3);
		Play().SetSuccessProc();
		Assert.Equal((5, 3), (user.GetThemeLevel(0), user.GetStageCoinResult(0, 0)));
	}

	[Fact]
	public void StageCoinsAreClampedAndOnlyEarnedSlotsChange()
	{
		Stage[] stages = OpenStageList().stageList;
		// SetCoin(5) puts the win sprite on every slot, SetCoin(-1) leaves every slot null, and
		// SetCoin(1) leaves slot 2's "kept" sprite as it was.
		stages[0].SetCoin(5);
		stages[1].SetCoin(-1);
		stages[2].coinList[2].spriteName = "kept";
		stages[2].SetCoin(1);
		Assert.All(stages[0].coinList, c => Assert.Equal("stageList-win", c.spriteName));
		Assert.All(stages[1].coinList, c => Assert.Null(c.spriteName));
		Assert.Equal("kept", stages[2].coinList[2].spriteName);
	}

	[Fact]
	public void CarouselProgressIsShownAtMostTwenty()
	{
		// Level 25 shows as "20" with a full bar.
		user.SetThemeLevel(0, 25);
		SceneManager.LoadScene("Main");
		Run(0.1f);
		Assert.Equal(("20", 1f), (Find<UILabel>("current").text, Find<UISprite>("bar_fill").fillAmount));
	}

	[Fact]
	public void BallStaysWhenTheChosenStageHasNoGameStage()
	{
		// Stage 7 has no GameStage, so currentStage is null and the ball stays at the origin.
		MainCamera main = Play(7);
		Assert.Null(main.stageSelector.currentStage);
		Assert.Equal(Vector3.zero, main.ballObj.transform.position);
	}

	[Fact]
	public void ReloadIsIgnoredAfterAWinAndWhileDying()
	{
		MainCamera main = Play();
		Player won = main.player;
		// After a Finish, and again while dying from an Enemy, OnReload keeps the same player.
		Meet(main, "Finish");
		main.OnReload();
		Assert.Same(won, main.player);
		main = Play();
		Player dying = main.player;
		Meet(main, "Enemy");
		main.OnReload();
		Assert.Same(dying, main.player);
	}

	[Fact]
	public void ArrivingAtTheExitPortalDoesNotSendTheBallBack()
	{
		MainCamera main = Play();
		Portal(main, 0, main.ballObj);
		Run(0.5f);
		// Touching portal 1 just after arriving there from portal 0 must leave the ball on portal
		// 1.
		Vector3 exit = Portal(main, 1, main.ballObj).position;
		Run(0.5f);
		Assert.Equal(exit, main.ballObj.transform.position);
	}

	[Fact]
	public void DeathIsIgnoredAfterSuccess()
	{
		MainCamera main = Play();
		Meet(main, "Finish");
		// An Enemy met after the Finish plays no bomb and opens no lose window, and the popup
		// shows by 1.6 seconds.
		Meet(main, "Enemy");
		Run(1.6f);
		Assert.Equal((false, false, true), (main.player.bombAnimation.activeSelf, main.loseWindow.gameObject.activeSelf, main.successPopup.activeSelf));
	}
}
