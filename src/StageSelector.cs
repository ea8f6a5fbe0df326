/*
 * Keeps every GameStage as a child and picks the one for a theme and stage. SetCurrentStage stores
 * the match as currentStage, tints its tiles and deactivates every other child. CurrentStageShow
 * then turns the match on with its tutorial finger. RefreshStage replaces the matching child with
 * a new copy of the matching prefab at the same position. The remaining calls forward to
 * currentStage; with none set they do nothing or return a sentinel.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class StageSelector : MonoBehaviour
	{
		private static int index = 0;

		public GameStage currentStage;

		public GameObject[] stageList;

		public void RefreshStage(int theme, int stageno)
		{
			for (int i = 0; i < stageList.Length; i++)
			{
				if (stageList[i].gameObject.GetComponent<GameStage>().IsRightLevelStage(theme, stageno))
				{
					// Only the first matching prefab is copied; the copy takes the position of the
					// matching child it replaces.
					GameObject stageObj = Instantiate(stageList[i],
						new Vector3(0.0f, 0.0f, 0.0f),
						Quaternion.identity);

					for (int j = 0; j < transform.childCount; ++j)
					{
						GameStage gameStage = transform.GetChild(j).gameObject.GetComponent<GameStage>();
						if (gameStage != null && gameStage.IsRightLevelStage(theme, stageno))
						{
							stageObj.transform.position = transform.GetChild(j).transform.position;

							Debug.Log(transform.GetChild(j).gameObject.name);
							// Destroy waits until the end of the frame, so a SetCurrentStage call
							// in the same frame still sees the old child. The new copy is parented
							// last, making it the later match and thus currentStage.
							Destroy(transform.GetChild(j).gameObject);
							break;
						}
					}
					stageObj.transform.parent = transform;
					break;
				}
			}
		}

		public void SetCurrentStage(int theme, int stage)
		{
			for (int i = 0; i < transform.childCount; ++i)
			{
				GameStage gameStage = transform.GetChild(i).gameObject.GetComponent<GameStage>();
				if(gameStage!=null)
				{
					// When several children match, the last one in child order becomes
					// currentStage; matches are never deactivated.
					if (gameStage.Theme == theme && gameStage.Stage == stage)
					{
						currentStage = gameStage;

						currentStage.SetTileColor();
					}
					else
					{
						gameStage.gameObject.SetActive(false);
					}
				}
				else
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		public void CurrentStageShow()
		{
			if(currentStage == null)
			{
				return;
			}
			currentStage.gameObject.SetActive(true);

			currentStage.SetTutorialFingerOn();
		}

		public void HideCurrentStageTutorialFinger()
		{
			if (currentStage == null)
			{
				return;
			}

			currentStage.SetTutorialFingerOff();
		}

		public void HideStartPosition()
		{
			if (currentStage == null)
			{
				return;
			}

			currentStage.HideStartPosition();
		}

		public Vector3 GetStartPosition()
		{
			if (currentStage == null)
			{
				// z of -1000 is the no-stage sentinel that MainCamera tests against -999.
				return new Vector3(-1000.0f, -1000.0f, -1000.0f);
			}
			return currentStage.GetStartPosition();
		}
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{

		}
	}
}
