/*
 * Shows or hides the lose window by toggling its own object.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class LoseWindow : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Close()
		{
			gameObject.SetActive(false);
		}
	}
}
