/*
 * Drives one theme card in a scrolling carousel. Each frame it scales the card and sets its height
 * from its distance to the panel's clip center. When that distance falls within selectRange, it
 * shows the theme's name and target, plus either the progress bar or a locked label. Start reads
 * the theme's level from the User singleton and finds shared label, bar and icon objects by name.
 * isSelected changes only when the card crosses the range, so the shared UI is updated once on
 * entry and once on exit.
 */
using UnityEngine;
using LinePuzzle.Common;

namespace LinePuzzle
{
	public class StagePanelManager : MonoBehaviour
	{

		User user;
		Transform myTrans;

		UIPanel myPanel;
		UIWidget myWidget;
		public GameObject stageNameObj;
		public UILabel stageNameLabel;
		public UILabel stageTargetLabel;

		UILabel curProgressLabel;

		public string currStageName;
		public string currTargetName;

		public string unlockedSpriteName;
		public string lockedSpriteName;

		public GameObject lockObj;
		public GameObject startBtnObj;

		private GameObject showObj;
		private GameObject hideObj;

		private GameObject barFill;

		private GameObject barIcon;

		public UISprite currPointSprite;
		public UISprite stageSprite;

		public int curStageNum;
		int curProgressNum;

		public float clampWidth;
		public float downScale;
		public float downHeight;

		public float selectRange;

		float pos;
		float dist;
		bool isSelected;



		void Start()
		{
			user = Singleton<User>.Instance;

			curProgressNum = user.GetThemeLevel(curStageNum);
			Debug.Log(curStageNum);
			Debug.Log(curProgressNum);
			// Shown progress stops at 20, the value that fills the bar in Update.
			if (curProgressNum > 20)
			{
				curProgressNum = 20;
			}

			curProgressLabel = GameObject.Find("current").GetComponent<UILabel>();

			barFill = GameObject.Find("bar_fill");

			barIcon = GameObject.Find("barIcon");


			if (user.IsThemeUnlock(curStageNum))
			{

				stageSprite.spriteName = unlockedSpriteName;
				lockObj.SetActive(false);
				startBtnObj.SetActive(true);

				// Which object is shown and which hidden is swapped by lock state here, so Update
				// can toggle them without checking the lock again.
				showObj = GameObject.Find("progress");
				hideObj = GameObject.Find("lockedLabel");



				curProgressLabel.text = curProgressNum.ToString();
			}
			else
			{
				stageSprite.spriteName = lockedSpriteName;
				lockObj.SetActive(true);
				startBtnObj.SetActive(false);

				showObj = GameObject.Find("lockedLabel");
				hideObj = GameObject.Find("progress");
			}



			myTrans = transform;
			// The UIPanel must sit two levels up; its clipOffset is the current scroll position.
			myPanel = myTrans.parent.parent.GetComponent<UIPanel>();
			myWidget = GetComponent<UIWidget>();
		}

		void Update()
		{
			// pos is the card's x relative to the visible center.
			pos = myTrans.localPosition.x - myPanel.clipOffset.x;
			dist = Mathf.Clamp(Mathf.Abs(pos), 0f, clampWidth);

			// With clampWidth 400 and downScale 0.3, a card 200 away scales to 1 - 0.5 × 0.3 =
			// 0.85; at 400 or more it stays at 0.7.
			float scale = 1 - dist / clampWidth * downScale;
			myTrans.localScale = new Vector3(scale, scale, scale);

			// Y is assigned, not added, so the card sits at 0 in the center and at downHeight once
			// dist reaches clampWidth.
			myTrans.localPosition = new Vector3(myTrans.localPosition.x, downHeight * (dist / clampWidth), myTrans.localPosition.z);

			if (dist < selectRange && !isSelected)
			{
				isSelected = true;

				stageNameObj.SetActive(true);
				stageNameLabel.text = currStageName;
				stageTargetLabel.text = currTargetName;

				showObj.SetActive(true);
				hideObj.SetActive(false);

				if (user.IsThemeUnlock(curStageNum))
				{
					Debug.Log(user.GetThemeLevel(curStageNum) / 20.0f);

					int currLevel = user.GetThemeLevel(curStageNum);

					if (currLevel < 0)
					{
						currLevel = 0;
					}

					if (currLevel > 20)
					{
						currLevel = 20;
					}

					curProgressLabel.text = currLevel.ToString();
					barFill.GetComponent<UISprite>().fillAmount = currLevel / 20.0f;

					// Icon x runs from -280 at level 0 to 200 at level 20; level 10 places it at
					// -40.
					barIcon.transform.localPosition = new Vector3(-280.0f + 480 * (currLevel / 20.0f), barIcon.transform.localPosition.y, barIcon.transform.localPosition.z);
				}

				currPointSprite.spriteName = "on";
			}
			else if (dist >= selectRange && isSelected)
			{
				isSelected = false;

				stageNameObj.SetActive(false);

				showObj.SetActive(false);
				// Both objects are hidden on leaving, so a card off center shows neither progress
				// nor the locked label.
				hideObj.SetActive(false);



				currPointSprite.spriteName = "nor";
			}
		}
	}
}
