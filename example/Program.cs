using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Opens the game as the engine would: the persistent object, then the menu; taps Play, then level 1
// on the level map, and ends when level 1 is asked for.
SceneManager.sceneLoaded += Scenes.Loaded;
Scenes.Persistent();
SceneManager.LoadScene("Menu");
Host.Run(6f);
EventSystem.current.SetSelectedGameObject(GameObject.Find("Play"));
GameObject.Find("Main Camera").GetComponent<Menu>().PlayButton();
if (!RunUntil("LevelSelection"))
	return 1;
Host.Run(2f);
GameObject.Find("Main Camera").GetComponent<LevelSelection>().ShowLevelImage(1);
if (!RunUntil("Level1"))
	return 1;
Console.WriteLine("Level 1 asked for: the way from the menu through the level map works.");
return 0;

static bool RunUntil(string scene)
{
	for (int i = 0; i < 100 && SceneManager.GetActiveScene().name != scene; i++)
		Host.Step();
	if (SceneManager.GetActiveScene().name == scene)
		return true;
	Console.WriteLine("Did not get to " + scene);
	return false;
}
