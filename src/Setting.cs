/*
 * Each call to GoSetting flips the settings window between shown and hidden.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class Setting : MonoBehaviour
	{

		public GameObject settingWindow;

		public void GoSetting()
		{
			if(settingWindow.activeSelf)
			{
				settingWindow.SetActive(false);
			}
			else
			{
				settingWindow.SetActive(true);
			}
		}
	}
}
