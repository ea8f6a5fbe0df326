using UnityEngine;

namespace LinePuzzle
{
	public class BackgroundSelector : MonoBehaviour
	{
		// One background a theme, in MapType order.
		public GameObject[] backgroundObjs;

		public void SetBackgroundObj(int theme)
		{
			for (int i = 0; i < backgroundObjs.Length; i++)
			{
				backgroundObjs[i].SetActive(i == theme);
			}
		}
	}
}
