/*
 * Runs one attempt at a stage. On start it selects and shows the stage that GameInfo names, places
 * the ball at the stage's start marker, and fills the pen slider. It also resets the coin count
 * and mutes audio when the user has sound off. Player calls back into it to count coins, to open
 * the success or lose window and to save progress. SetSuccessProc raises the theme level and keeps
 * each stage's best coin count in the User singleton. OnReload rebuilds the ball and stage in
 * place, but not while isGameSuccess is set or the player is dead.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using LinePuzzle.Common;

namespace LinePuzzle
{
	public class MainCamera : MonoBehaviour
	{

		public GameObject playerInstance;
		public GameObject ballObj;
		public GameObject successPopup;
		public StageSelector stageSelector;
		public UISlider penSlider;
		public CoinUI coinUI;
		public BackgroundSelector backgroundSelector;
		public Player player;
		public SuccessWindow successWindow;
		/// <summary>
		/// Set by Player on reaching the finish and cleared by Retry; while true, OnReload returns
		/// at once.
		/// </summary>
		private bool isGameSuccess;
		/// <summary>
		/// Only the first click after a start or reload hides the tutorial finger.
		/// </summary>
		bool isFirstClick = true;
		/// <summary>
		/// Coins taken in this attempt; InitStage zeroes it and SetSuccessProc compares it with the
		/// stored best.
		/// </summary>
		int coinGain = 0;

		public LoseWindow loseWindow;
		public AudioSource audioSource;

		void Start()
		{
			InitStage();

			if (Singleton<User>.Instance.IsSound == false)
			{
				audioSource.mute = true;
			}
		}

		void InitStage()
		{
			coinGain = 0;

			successPopup.SetActive(false);

			stageSelector.SetCurrentStage(GameInfo.GetCurrentTheme(), GameInfo.GetCurrentStage());
			backgroundSelector.SetBackgroundObj(GameInfo.GetCurrentTheme());

			stageSelector.CurrentStageShow();

			penSlider.value = 1.0f;

			Vector3 startPos = stageSelector.GetStartPosition();
			// GetStartPosition returns z of -1000 when there is no current stage, so with that
			// value the player stays where it is.
			if (startPos.z > -999.0f)
			{
				player.transform.position = startPos;
			}
			stageSelector.HideStartPosition();

			coinUI.SetCoinLabel(Singleton<User>.Instance.Coin.ToString());

			player.isSuccess = false;
		}

		public void CoinGain()
		{
			coinGain++;
		}

		public void CheckFirstClick()
		{
			if (isFirstClick)
			{
				isFirstClick = false;
				stageSelector.HideCurrentStageTutorialFinger();
			}
		}

		public void SetPenProgress(float val)
		{
			penSlider.value = val;
		}

		public void PlayerVisibleOff()
		{
			ballObj.SetActive(false);
		}

		public void ShowSuccessPopup()
		{
			Debug.Log(coinGain);
			successPopup.GetComponent<SuccessWindow>().SetGetCoinCount(coinGain);
			successPopup.SetActive(true);
		}

		public void SetSuccessProc()
		{
			// StageList opens indices below the theme level, so finishing index 2 sets the level
			// to 4 when it is 3 or less, opening index 3; a higher level is never lowered.
			if (Singleton<User>.Instance.GetThemeLevel(GameInfo.GetCurrentTheme()) <= GameInfo.GetCurrentStage() + 1)
			{
				Singleton<User>.Instance.SetThemeLevel(GameInfo.GetCurrentTheme(), GameInfo.GetCurrentStage() + 2);
			}
			
			// Only a larger count replaces the stored result, so a replay that collects fewer
			// coins keeps the best.
			if(Singleton<User>.Instance.GetStageCoinResult(GameInfo.GetCurrentTheme(), GameInfo.GetCurrentStage()) < coinGain)
			{
				Singleton<User>.Instance.SetStageCoinResult(GameInfo.GetCurrentTheme(), GameInfo.GetCurrentStage(), coinGain);
			}
		}

		public void ShowLoseWindow()
		{

			// Clearing the dead flag here is what lets OnReload proceed when Retry closes this
			// window.
			player.SetLive();

			loseWindow.Show();
		}
		private void Update()
		{
			
		}

		public void GravityScaleOn()
		{
			ballObj.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
		}

		public void SetGameSuccessOn()
		{
			isGameSuccess = true;
		}

		public void SetGameSuccessOff()
		{
			isGameSuccess = false;
		}

		public void OnReload()
		{
			if(isGameSuccess)
			{
				return;
			}
			if(player.IsDie)
			{
				return;
			}
			isFirstClick = true;
			if (stageSelector.currentStage != null)
			{
				// The new ball starts at the origin with gravity off; InitStage moves it to the
				// start marker, and only GravityScaleOn turns gravity back on.
				Destroy(player.gameObject);
				ballObj = Instantiate(playerInstance,
							new Vector3(0.0f, 0.0f, 0.0f),
							Quaternion.identity);
				ballObj.GetComponent<Rigidbody2D>().gravityScale = 0.0f;

				player = ballObj.GetComponent<Player>();
				// Swaps in a fresh copy of the stage prefab and reloads the drawn lines before
				// InitStage selects the stage again.
				stageSelector.RefreshStage(GameInfo.GetCurrentTheme(), GameInfo.GetCurrentStage());

				gameObject.GetComponent<DrawLine>().ReLoadLines();
				InitStage();
			}
		}

		public void ShowRewardedAd()
		{
			// When no ad is ready, nothing is shown and no callback runs.
			if (Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
		}

		void HandleShowResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Finished:
					UnityEngine.Debug.Log("The ad was successfully shown.");
					// Only a finished ad pays out, adding 5 coins; a skipped or failed ad gives
					// nothing.
					Singleton<User>.Instance.Coin += 5;

					break;
				case ShowResult.Skipped:
					UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
					break;
				case ShowResult.Failed:

					UnityEngine.Debug.LogError("The ad failed to be shown.");
					break;
			}
		}

		public void OnBack()
		{
			SceneManager.LoadScene("Main", LoadSceneMode.Single);
		}
	}
}
