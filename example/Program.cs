/*
 * Plays one session through the stub engine. Scenes.Register fills the scene table, and each Run
 * advances 0.1 s frames; between prints, the script clicks, moves the mouse and fakes collisions
 * through Find, Meet and Touch. Ball and Portal read main, so C# allows calls to them only after
 * main is assigned. Each object is looked up by name only after the scene that builds it has
 * loaded, and the stub builds a scene asked for with LoadSceneAsync only at the next frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using LinePuzzle;
using LinePuzzle.Common;
using static Scenes;

// Plays Unity's part for one session: loads the scenes, runs frames of game time, clicks, moves the
// mouse and reports collisions. Every value printed is read from the game's objects.
Scenes.Register();
SceneManager.LoadScene("Splash");
Run(1);
// Splash builds only the Splash and Bar objects, so a Panel here means the Main scene was already
// built during these frames.
Console.WriteLine($"Splash: bar {Find<UISlider>("Bar").value}, Main loaded {GameObject.Find("Panel") != null}");
Run(2.5f);
Carousel();
// Cards sit 400 apart in x (Scenes.MainScene), so this shifts the clip by one card width before
// the next frame and print.
Find<UIPanel>("Panel").clipOffset = new Vector2(400, 0);
Run(0.1f);
Carousel();
// StageList is built inactive and the stub's Find still returns it; activating it runs OnEnable on
// its behaviours.
GameObject.Find("StageList").SetActive(true);
StageListShown();
Setting setting = Find<Setting>("SettingButton");
setting.GoSetting();
Console.Write($"Settings open {setting.settingWindow.activeSelf}");
setting.GoSetting();
Console.WriteLine($", then {setting.settingWindow.activeSelf}");

// Entry 0 has stageNo 1; the frame that follows is when a scene asked for with LoadSceneAsync gets
// built.
Find<StageList>("StageList").stageList[0].GoStage(1);
Run(0.1f);
MainCamera main = Find<MainCamera>("Main Camera");
GameStage stage = main.stageSelector.currentStage;
// Child 0 of Stages is Frame, so child 2 is the copy of the second stage.
Console.WriteLine($"Stage {stage.Stage + 1} shown, stage 2 shown {main.stageSelector.transform.GetChild(2).gameObject.activeSelf}, tiles {stage.transform.Find("Tilemap").GetComponent<UnityEngine.Tilemaps.Tilemap>().color}, finger {stage.tutorialFinger.activeSelf}, background {main.backgroundSelector.backgroundObjs.First(b => b.activeSelf).name}");
Ball();

Input.mouseHeld = true;
// Nine frames at x = -5 to 3 along y = 1 - 0.3x, from (-5, 2.5) to (3, 0.1). The press frame
// starts the line and adds its first point for free. Each of the 8 gaps of about 1.04 then takes
// about 8.35 of the 20 pen in all, so the line ends with 9 points.
for (int x = -5; x <= 3; x++)
{
	Input.mousePosition = new Vector3(x, 1 - x * 0.3f);
	Run(0.1f);
}
Input.mouseHeld = false;
// The first of these 11 frames is the release that makes the line rigid, so about 1 s passes after
// it before the print.
Run(1.1f);
LineRenderer line = GameObject.Find("Line(Clone)").GetComponent<LineRenderer>();
Console.WriteLine($"Line of {line.positionCount} points drawn, finger {stage.tutorialFinger.activeSelf}; 1 s later it sank to y {line.transform.position.y:0.###}, its collider's first point y {line.GetComponent<EdgeCollider2D>().points[0].y:0.###}; the block swung to x {stage.GetComponentsInChildren<MovingBlock>()[0].transform.position.x:0.##}");
Ball();

Meet(main, "Box");
Console.WriteLine($"Box: ball pushed right at {main.ballObj.GetComponent<Rigidbody2D>().velocity.x} units/s");
// Meet takes the first child named Coin, the one at (-2, 0), and reports it as a trigger.
Console.WriteLine($"Coin: shown {Meet(main, "Coin").activeSelf}");
Transform portals = stage.transform.Find("Portals");
// The entry portal receives OnTriggerEnter2D with the ball's collider.
Touch(portals.GetChild(0).gameObject, main.ballObj, true);
Run(0.2f);
Portal("after 0.2 s");
Run(0.2f);
Portal($"after 0.4 s, the exit portal at {portals.GetChild(1).position} spun {portals.GetChild(1).eulerAngles.z:0} degrees,");

Meet(main, "Finish");
Run(1.6f);
Console.WriteLine($"Finish: success popup {main.successPopup.activeSelf}, coins gained {main.successWindow.getCoinLbl.text}, theme level {Singleton<User>.Instance.GetThemeLevel(0)}");

GameObject.Find("Replay").GetComponent<Retry>().RetryStage();
Console.WriteLine($"Replay: popup {main.successPopup.activeSelf}, lines left {GameObject.Find("Line(Clone)") != null}, coin shown {main.stageSelector.currentStage.transform.Find("Coin").gameObject.activeSelf}");
Ball();

Meet(main, "Enemy");
Console.WriteLine($"Enemy: bomb {main.player.bombAnimation.activeSelf}");
Run(1.1f);
Console.WriteLine($"1 s later: lose window {main.loseWindow.gameObject.activeSelf}");
GameObject.Find("Retry").GetComponent<Retry>().RetryStage();
Console.WriteLine($"Retry: lose window {main.loseWindow.gameObject.activeSelf}, bomb {main.player.bombAnimation.activeSelf}");
main.ShowRewardedAd();
Console.WriteLine($"Rewarded ad: user coins {Singleton<User>.Instance.Coin}");

main.OnBack();
Run(0.1f);
Carousel();
GameObject.Find("StageList").SetActive(true);
StageListShown();
Find<Shop>("ShopButton").GoShop();
GameObject.Find("PurchaseAgreement").SetActive(true);
Console.WriteLine($"Shop: price {Find<UILabel>("Price").text}");
Find<PurchaseAgreement>("PurchaseAgreement").PurchaseAgree();

void Carousel()
{
	foreach (StagePanelManager card in GameObject.Find("Grid").GetComponentsInChildren<StagePanelManager>())
	{
		Console.WriteLine($"  card {card.stageSprite.spriteName}: lock {card.lockObj.activeSelf}, start button {card.startBtnObj.activeSelf}, scale {card.transform.localScale.x:0.##}, y {card.transform.localPosition.y:0}");
	}
	string progress = GameObject.Find("progress").activeSelf ? $"{Find<UILabel>("current").text}/20, bar {Find<UISprite>("bar_fill").fillAmount}, icon x {GameObject.Find("barIcon").transform.localPosition.x}" : $"locked label {GameObject.Find("lockedLabel").activeSelf}";
	Console.WriteLine($"  selected {Find<UILabel>("Name").text}, target {Find<UILabel>("Target").text}, {progress}");
}

void StageListShown()
{
	Console.WriteLine($"Stage list, user coins {Find<UILabel>("UserCoin").text}:");
	foreach (Stage item in Find<StageList>("StageList").stageList.Take(3))
	{
		Console.WriteLine($"  {item.stageLabel.text}: {item.border.spriteName}, button {item.stageBtn.enabled}, coins {item.coinList.Count(c => c.spriteName == "stageList-win")}");
	}
}

void Ball() => Console.WriteLine($"  ball at {main.ballObj.transform.position}, start marker {main.stageSelector.currentStage.startPosition.activeSelf}, pen {main.penSlider.value:0.##}, coin label {main.coinUI.coinLabel.text}");

void Portal(string when) => Console.WriteLine($"Portal: {when} the ball is at {main.ballObj.transform.position}, alpha {main.player.character.GetComponent<SpriteRenderer>().color.a:0.##}, scale {main.player.character.transform.localScale.x:0.##}");
