/*
 * Holds one stage's theme and index, start marker, optional tutorial finger and tile tint.
 * IsRightLevelStage matches a theme and stage pair, and SetTileColor tints every Tilemap beneath.
 * The finger calls do nothing when no finger is set, while HideStartPosition and GetStartPosition
 * need startPosition set.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace LinePuzzle
{
	public class GameStage : MonoBehaviour
	{
		public int Theme;
		public int Stage;

		public GameObject startPosition;
		// Only tutorial stages have a finger.
		public GameObject tutorialFinger;
		public Color tileColor;

		public bool IsRightLevelStage(int theme, int stage)
		{
			return Theme == theme && Stage == stage;
		}

		public void SetTileColor()
		{
			foreach (Tilemap tilemap in GetComponentsInChildren<Tilemap>())
			{
				tilemap.color = tileColor;
			}
		}

		public void SetTutorialFingerOn()
		{
			if (tutorialFinger != null)
			{
				tutorialFinger.SetActive(true);
			}
		}

		public void SetTutorialFingerOff()
		{
			if (tutorialFinger != null)
			{
				tutorialFinger.SetActive(false);
			}
		}

		public void HideStartPosition()
		{
			startPosition.SetActive(false);
		}

		public Vector3 GetStartPosition()
		{
			return startPosition.transform.position;
		}
	}
}
