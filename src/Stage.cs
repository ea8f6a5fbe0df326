/*
 * One button in the stage list. StageList calls SetOpen or SetLock to switch its border, label
 * color, coin and lock images and clickability, then SetCoin marks the coins won. Clicking it
 * loads the game scene with this stage selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LinePuzzle.Common;

namespace LinePuzzle
{
	public class Stage : MonoBehaviour
	{
		public int stageNo;

		public UISprite border;
		public UISprite[] coinList;
		public UISprite lockImg;

		public UILabel stageLabel;

		public UIButton stageBtn;


		private void SetBorder(bool isSuccess)
		{
			if (isSuccess)
			{
				border.spriteName = "stageList-box";
			}
			else
			{
				border.spriteName = "none-pass-map";
			}
		}

		/// <summary>
		/// The count is clamped to 0..3 before filling, so 5 marks three coins; sprites past the
		/// count are left as they are.
		/// </summary>
		public void SetCoin(int coinCount)
		{
			if (coinCount < 0)
			{
				coinCount = 0;
			}

			if (coinCount > 3)
			{
				coinCount = 3;
			}
			for (int i = 0; i < coinCount; ++i)
			{
				coinList[i].spriteName = "stageList-win";
			}
		}

		private void SetClickable(bool isSuccess)
		{
			stageBtn.enabled = isSuccess;
		}

		public void SetLabelText(int index)
		{
			stageLabel.text = (index + 1).ToString();
		}

		public void SetLabelColor(bool isSuccess)
		{
			if (isSuccess)
			{
				// Opened stages get a gold label and locked ones a white label.
				stageLabel.color = new Color(1.0f, 0.8745098f, 0.29803923f);
			}
			else
			{
				stageLabel.color = new Color(1.0f, 1.0f, 1.0f);
			}
		}

		private void SetImage(bool isSuccess)
		{
			foreach (UISprite coin in coinList)
			{
				coin.enabled = isSuccess;
			}

			lockImg.enabled = !isSuccess;
		}

		public void SetLock()
		{
			SetBorder(false);
			SetLabelColor(false);
			SetImage(false);
			SetClickable(false);
		}

		public void SetOpen()
		{
			SetBorder(true);
			SetLabelColor(true);
			SetImage(true);
			SetClickable(true);
		}
		public void GoStage(int stageLevel)
		{
			// stageNo counts from 1 while GameInfo stores an index from 0, so stageNo 1 selects
			// stage 0.
			GameInfo.SetCurrentStage(stageNo-1);
			SceneManager.LoadScene("SampleScene", LoadSceneMode.Single);
		}
	}
}
