/*
 * Each time the list is enabled, it opens the first currentLevel buttons with their best coin
 * counts, locks the rest and refreshes the coin label.
 */
using UnityEngine;
using LinePuzzle.Common;

namespace LinePuzzle
{
	public class StageList : MonoBehaviour
	{

		public Stage[] stageList;
		public int maxSuccessIdx;

		public UserCoin usercoin;

		private void OnEnable()
		{
			SetStage();

			usercoin.SetCoinLbl(Singleton<User>.Instance.Coin);
		}

		public void SetStage()
		{
			int currentLevel = Singleton<User>.Instance.GetThemeLevel(GameInfo.GetCurrentTheme());

			// Theme 0 always has its first stage open; this also saves level 1 to the user.
			if (GameInfo.GetCurrentTheme() == 0 && currentLevel <1)
			{
				Singleton<User>.Instance.SetThemeLevel(0, 1);
				currentLevel = 1;
			}

			for (int i = 0; i < stageList.Length; i++)
			{
				Stage stage = stageList[i];
				stage.SetLabelText(i);
				// With a level of 3, indices 0, 1 and 2 are open.
				if (i < currentLevel)
				{
					stage.SetOpen();
					int coincount = Singleton<User>.Instance.GetStageCoinResult(GameInfo.GetCurrentTheme(), i);
					stage.SetCoin(coincount);

				}
				else
				{
					stage.SetLock();
				}
			}
		}
	}
}
