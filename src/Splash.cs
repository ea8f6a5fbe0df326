using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LinePuzzle
{

	public class Splash : MonoBehaviour
	{
		public UISlider slider;

		// Start is called before the first frame update
		void Start()
		{


			StartCoroutine(LoadNewScene());
		}

		// Update is called once per frame
		void Update()
		{

		}

		IEnumerator LoadNewScene()
		{
			// The splash stays up at least 3 seconds before loading begins.
			yield return new WaitForSeconds(3f);
			AsyncOperation async = SceneManager.LoadSceneAsync("Main");

			while (!async.isDone)
			{
				// The bar updates every 0.2 seconds from the load's progress.
				slider.value = async.progress;
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
