using UnityEngine;

namespace LinePuzzle.Common
{
	/// <summary>
	/// The player's saved data, kept in PlayerPrefs.
	/// </summary>
	public class User
	{
		public bool IsSound
		{
			get { return PlayerPrefs.GetInt("sound", 1) == 1; }
		}

		public int Coin
		{
			get { return PlayerPrefs.GetInt("coin"); }
			set { PlayerPrefs.SetInt("coin", value); }
		}

		// The count of open stages of a theme.
		public int GetThemeLevel(int theme)
		{
			return PlayerPrefs.GetInt("themeLevel" + theme);
		}

		public void SetThemeLevel(int theme, int level)
		{
			PlayerPrefs.SetInt("themeLevel" + theme, level);
		}

		// The best coin count of a stage.
		public int GetStageCoinResult(int theme, int stage)
		{
			return PlayerPrefs.GetInt("stageCoin" + theme + "_" + stage);
		}

		public void SetStageCoinResult(int theme, int stage, int coin)
		{
			PlayerPrefs.SetInt("stageCoin" + theme + "_" + stage, coin);
		}

		public bool IsThemeUnlock(int theme)
		{
			return theme == 0 || GetThemeLevel(theme) > 0;
		}
	}
}
