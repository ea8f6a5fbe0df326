// Stand-in for Unity's scene manager: a scene is the builder that the example registers under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.objects.Clear();
			Engine.routines.Clear();
			LeanTween.tweens.Clear();
			scenes[sceneName]();
		}

		// The scene is loaded at the next frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.sceneToLoad = sceneName;
			return Engine.loading = new AsyncOperation();
		}
	}
}
