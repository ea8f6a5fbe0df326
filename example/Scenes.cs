/*
 * Builds each scene the game loads and registers it as a named builder in the stub SceneManager
 * table; LoadScene runs the builder after clearing every object, routine and tween. Obj and Add
 * create named objects that join Engine.objects at once, so Find and GameObject.Find reach them by
 * name. Run, Find, Touch and Meet are the driver's handles for time, lookup and physics events.
 * SampleScene builds its ball, line and stage prefabs inactive and then copies them, so the game
 * works on the copies while the prefabs stay as templates.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using LinePuzzle;

/// <summary>
/// The scenes that the game loads by name, built as Unity would load them: plain objects under the
/// names the code looks up, fields wired as in the inspector, art left out. Prefabs stay inactive.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before any LoadScene, which throws KeyNotFoundException for a name not registered
	/// here.
	/// </summary>
	public static void Register()
	{
		// C# evaluates the assigned member's object first, so the Splash object is made before
		// Bar; both are root objects.
		SceneManager.scenes["Splash"] = () => Add<Splash>("Splash").slider = Add<UISlider>("Bar");
		SceneManager.scenes["Main"] = MainScene;
		SceneManager.scenes["SampleScene"] = SampleScene;
		SceneManager.scenes["Shop"] = () =>
		{
			PurchaseAgreement agreement = Add<PurchaseAgreement>("PurchaseAgreement");
			agreement.priceLbl = Add<UILabel>("Price", agreement.gameObject);
			// Built hidden, so activating it later runs its OnEnable.
			agreement.gameObject.SetActive(false);
		};
	}

	// Runs frames of 0.1 s of game time.
	public static void Run(float seconds)
	{
		// Math.Round rounds halves to even: 2.5 gives 25 frames, 1.1 gives 11, and 0.25 gives 2.
		for (int i = 0; i < Math.Round(seconds * 10); i++)
		{
			Engine.Frame(0.1f);
		}
	}

	public static T Find<T>(string name)
	{
		// Takes the last object made with that name, hidden ones included. No such object throws
		// NullReferenceException; no such component gives null.
		return GameObject.Find(name).GetComponent<T>();
	}

	// Reports what Unity's physics would: a trigger entered by the other's collider, or a collision.
	public static void Touch(GameObject obj, GameObject other, bool trigger)
	{
		// Only the behaviours on obj itself receive the message. For a trigger the argument is
		// other's Collider2D, which is null if other has none.
		obj.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other.GetComponent<Collider2D>() : new Collision2D(other));
	}

	// The ball meets the current stage's child of that name.
	public static GameObject Meet(MainCamera main, string name)
	{
		// Transform.Find looks at direct children only and takes the first match; a missing name
		// throws NullReferenceException. Only Coin is met as a trigger.
		GameObject other = main.stageSelector.currentStage.transform.Find(name).gameObject;
		Touch(main.ballObj, other, name == "Coin");
		return other;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		// x and y are set after parenting, so they are local to parent.
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent?.transform;
		obj.transform.localPosition = new Vector3(x, y);
		return obj;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static void MainScene()
	{
		GameObject grid = Obj("Grid", Add<UIPanel>("Panel").gameObject);
		GameObject stageName = Obj("StageName");
		UILabel nameLabel = Add<UILabel>("Name", stageName);
		UILabel targetLabel = Add<UILabel>("Target", stageName);
		GameObject progress = Obj("progress");
		Add<UILabel>("current", progress);
		Add<UISprite>("bar_fill", progress);
		Obj("barIcon", progress);
		Obj("lockedLabel");
		for (int i = 0; i < 4; i++)
		{
			// Cards lie 400 apart in x, matching clampWidth, and each takes its names from MapType
			// and WinCharacterType value i.
			StagePanelManager card = Add<StagePanelManager>("Card" + i, grid);
			card.transform.localPosition = new Vector3(400 * i, 0);
			card.stageNameObj = stageName;
			card.stageNameLabel = nameLabel;
			card.stageTargetLabel = targetLabel;
			card.currStageName = ((MapType)i).ToString();
			card.currTargetName = ((WinCharacterType)i).ToString();
			card.unlockedSpriteName = card.currStageName;
			card.lockedSpriteName = card.currStageName + "-locked";
			card.lockObj = Obj("Lock", card.gameObject);
			card.startBtnObj = Obj("StartButton", card.gameObject);
			card.currPointSprite = Add<UISprite>("Point", card.gameObject);
			card.stageSprite = card.gameObject.AddComponent<UISprite>();
			card.curStageNum = i;
			card.clampWidth = 400;
			card.downScale = 0.3f;
			card.downHeight = -60;
			card.selectRange = 200;
		}

		StageList list = Add<StageList>("StageList");
		list.usercoin = Add<UserCoin>("UserCoin", list.gameObject);
		list.usercoin.coinLbl = list.usercoin.gameObject.AddComponent<UILabel>();
		list.stageList = new Stage[20];
		for (int i = 0; i < 20; i++)
		{
			Stage stage = list.stageList[i] = Add<Stage>("Stage" + (i + 1), list.gameObject);
			stage.stageNo = i + 1;
			stage.border = Add<UISprite>("Border", stage.gameObject);
			stage.coinList = Enumerable.Range(1, 3).Select(n => Add<UISprite>("Coin" + n, stage.gameObject)).ToArray();
			stage.lockImg = Add<UISprite>("Lock", stage.gameObject);
			stage.stageLabel = Add<UILabel>("Label", stage.gameObject);
			stage.stageBtn = stage.gameObject.AddComponent<UIButton>();
		}
		// Built hidden, so the driver's SetActive(true) runs the list's OnEnable.
		list.gameObject.SetActive(false);

		Add<Setting>("SettingButton").settingWindow = Obj("SettingWindow");
		// SettingWindow is a root object, not a child of SettingButton, and starts hidden.
		GameObject.Find("SettingWindow").SetActive(false);
		Add<Shop>("ShopButton");
	}

	static void SampleScene()
	{
		// The MainCamera tag lets the stub's Camera.main find this object.
		GameObject cameraObj = Obj("Main Camera", tag: "MainCamera");
		cameraObj.AddComponent<Camera>();
		MainCamera main = cameraObj.AddComponent<MainCamera>();
		main.audioSource = cameraObj.AddComponent<AudioSource>();
		DrawLine drawLine = cameraObj.AddComponent<DrawLine>();
		drawLine.penLength = 20;

		// The ball prefab has gravity off and stays inactive; the game works on its copy in
		// ballObj.
		GameObject ball = Obj("Ball", tag: "Player");
		ball.AddComponent<Rigidbody2D>().gravityScale = 0;
		ball.AddComponent<Collider2D>();
		Player player = ball.AddComponent<Player>();
		player.character = Add<SpriteRenderer>("Character", ball).gameObject;
		player.bombAnimation = Obj("Bomb", ball);
		player.bombAnimation.SetActive(false);
		ball.SetActive(false);

		drawLine.linePrefab = Obj("Line");
		drawLine.linePrefab.AddComponent<LineRenderer>();
		drawLine.linePrefab.AddComponent<EdgeCollider2D>();
		drawLine.linePrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
		drawLine.linePrefab.AddComponent<RigidLine>();
		drawLine.linePrefab.SetActive(false);

		main.stageSelector = Add<StageSelector>("Stages");
		// Entry 0 is the tutorial stage; entry 1 is a plain stage from (-4, 3) to a goal at (4,
		// -3).
		main.stageSelector.stageList = new[] { Stage1(), Stage(1, -4, 3, 4, -3) };
		// Frame becomes child 0 of Stages, so the stage copies added next are children 1 and 2.
		Obj("Frame", main.stageSelector.gameObject);
		foreach (GameObject stage in main.stageSelector.stageList)
		{
			// Instantiate makes each copy active at the origin, and setting the parent keeps that
			// world position.
			UnityEngine.Object.Instantiate(stage, Vector3.zero, Quaternion.identity).transform.parent = main.stageSelector.transform;
		}

		main.playerInstance = ball;
		// playerInstance keeps the prefab; ballObj is an active copy at the origin, and its Player
		// becomes main.player.
		main.ballObj = UnityEngine.Object.Instantiate(ball, Vector3.zero, Quaternion.identity);
		main.player = main.ballObj.GetComponent<Player>();
		main.successWindow = Add<SuccessWindow>("SuccessPopup");
		main.successPopup = main.successWindow.gameObject;
		main.successWindow.getCoinLbl = main.successPopup.AddComponent<UILabel>();
		Add<Retry>("Replay", main.successPopup);
		main.loseWindow = Add<LoseWindow>("LoseWindow");
		Add<Retry>("Retry", main.loseWindow.gameObject);
		main.loseWindow.Close();
		main.penSlider = Add<UISlider>("Pen");
		main.coinUI = Add<CoinUI>("CoinUI");
		main.coinUI.coinLabel = main.coinUI.gameObject.AddComponent<UILabel>();
		main.backgroundSelector = Add<BackgroundSelector>("Backgrounds");
		// Four backgrounds named by MapType 0 to 3, in index order, so SetBackgroundObj(theme)
		// shows entry theme.
		main.backgroundSelector.backgroundObjs = Enumerable.Range(0, 4).Select(i => Obj(((MapType)i).ToString(), main.backgroundSelector.gameObject)).ToArray();
	}

	// A stage prefab of theme 0: its start marker and its goal.
	static GameObject Stage(int stageIndex, float startX, float startY, float finishX, float finishY)
	{
		// Stage is 0-based while the name counts from 1. Theme stays 0, the only theme GameInfo
		// returns.
		GameStage stage = Add<GameStage>("Stage" + (stageIndex + 1));
		stage.Stage = stageIndex;
		stage.startPosition = Obj("StartPosition", stage.gameObject, startX, startY);
		// The goal carries both the Finish tag and name, and has no collider.
		Obj("Finish", stage.gameObject, finishX, finishY, "Finish");
		stage.gameObject.SetActive(false);
		return stage.gameObject;
	}

	static GameObject Stage1()
	{
		GameObject stage = Stage(0, -4, 3, 6, -4);
		stage.GetComponent<GameStage>().tutorialFinger = Obj("TutorialFinger", stage);
		stage.GetComponent<GameStage>().tileColor = new Color(0.5f, 0.8f, 1);
		// The moving block sits under the Tilemap, which SetTileColor tints with tileColor.
		MovingBlock block = Add<MovingBlock>("MovingBlock", Add<Tilemap>("Tilemap", stage).gameObject);
		block.speed = 2;
		Add<SpriteRenderer>("BlockSprite", block.gameObject);
		Obj("Coin", stage, -2, 0, "Coin").AddComponent<Coin>().gameObject.AddComponent<Collider2D>();
		Obj("Coin", stage, 3, -2, "Coin").AddComponent<Coin>().gameObject.AddComponent<Collider2D>();
		GameObject portals = Obj("Portals", stage);
		for (int i = 0; i < 2; i++)
		{
			RedPortal portal = Add<RedPortal>("Portal" + i, portals);
			// Portal0 sits at local (-1, -1) and Portal1 at (3, -1).
			portal.transform.localPosition = new Vector3(i * 4 - 1, -1);
			portal.blinkAnimation = Obj("Blink", portal.gameObject);
			portal.blinkAnimation.SetActive(false);
		}
		Add<Stone>("Stone", stage).gameObject.AddComponent<SpriteRenderer>().gameObject.AddComponent<Collider2D>();
		// Box and Enemy carry only a tag and no collider, which is why Meet reports them as
		// collisions.
		Obj("Box", stage, 0, -1, "Box");
		Obj("Enemy", stage, 1, -3, "Enemy");
		return stage;
	}
}
