/*
 * Loads the Shop scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LinePuzzle
{
	public class Shop : MonoBehaviour
	{

		public void GoShop()
		{
			SceneManager.LoadScene("Shop");
		}

	}
}
