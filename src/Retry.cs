/*
 * Retry button handler. It clears the success flag and closes the lose window before asking
 * MainCamera to reload, so OnReload's guards let it through.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class Retry : MonoBehaviour
	{
		public void RetryStage()
		{
			Camera.main.GetComponent<MainCamera>().SetGameSuccessOff();
			Camera.main.GetComponent<MainCamera>().loseWindow.Close();
			Camera.main.GetComponent<MainCamera>().OnReload();
		}

	}
}
