// Stand-in for the game engine's scene management (UnityEngine.SceneManagement). Scenes are not
// files here: a load happens at the end of the frame, destroys every object not kept by
// DontDestroyOnLoad, makes the scene active and raises sceneLoaded, so that the host builds it.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

		public string name { get; }
		public int buildIndex { get; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => World.activeScene;

		public static void LoadScene(string sceneName)
		{
			int index = Array.IndexOf(Host.scenesInBuild, sceneName);
			if (index < 0)
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			else
				LoadScene(index);
		}

		public static void LoadScene(int sceneBuildIndex) => World.sceneToLoad = new Scene(Host.scenesInBuild[sceneBuildIndex], sceneBuildIndex);

		internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

		internal static void Reset() => sceneLoaded = null;
	}
}
