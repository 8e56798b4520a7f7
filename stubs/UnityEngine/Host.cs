// Stand-in for the game engine (UnityEngine): the host side, which the engine has and the scripts
// never call. The scenes in the build, running frames for a time, the pointer and keys, a screen
// point for a world point, and a reset of the whole world between runs.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>A frame's time, exact in binary, so that frames add up to the times the scripts wait for.</summary>
		public const float FrameTime = 1f / 64f;

		/// <summary>The build settings: scene names in build-index order.</summary>
		public static readonly string[] scenesInBuild =
		{
			"Menu", "LevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "LevelComplete",
		};

		/// <summary>Exceptions that scripts threw since the last reset; the engine logs them and goes on.</summary>
		public static IReadOnlyList<string> exceptions => World.exceptions;

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				World.Frame(FrameTime);
		}

		public static void Run(float seconds) => Step((int)System.Math.Ceiling(seconds / FrameTime - 1e-4));

		public static void Press(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.held = Input.down = true;
			Step();
		}

		public static void Move(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Step();
		}

		public static void Release()
		{
			Input.held = false;
			Input.up = true;
			Step();
		}

		public static void Key(KeyCode key)
		{
			Input.keysDown.Add(key);
			Step();
		}

		/// <summary>Where a world point shows on the screen through the main camera.</summary>
		public static Vector3 ScreenPoint(Vector3 world)
		{
			var cam = Camera.main;
			var local = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((local.x / (cam.orthographicSize * aspect) + 1f) / 2f * Screen.width, (local.y / cam.orthographicSize + 1f) / 2f * Screen.height, local.z);
		}

		/// <summary>Clears the world: objects, clock, input, preferences and the stand-ins' state.</summary>
		public static void Reset()
		{
			World.Reset();
			SceneManager.Reset();
			EventSystem.current = null;
			Time.timeScale = 1f;
			Input.mousePosition = Vector3.zero;
			Input.held = false;
			Input.EndFrame();
			PlayerPrefs.values.Clear();
			AudioListener.volume = 1f;
			Random.generator = new System.Random(1);
			Prime31.GoogleIAB.answerPaidInTest = false;
		}
	}
}
