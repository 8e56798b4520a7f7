/*
 * Builds by hand the objects that the Menu and LevelSelection scenes and the kept start-up object
 * would hold. Loaded is the scene-loaded handler, so a load of either name ends in its builder,
 * and any other scene is only logged. Each builder makes an inactive root and puts the scene
 * script on a main camera under it. It sets the fields that need set sizes, lets Blank.Fill put
 * placeholders in the public fields still empty, and only then switches the root on, so the script
 * starts up with its fields already set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>The engine's part for the first screens: the objects their scenes would hold, wired and switched on.</summary>
public static class Scenes
{
	/// <summary>Builds the scene that the engine has just loaded.</summary>
	public static void Loaded(Scene scene, LoadSceneMode mode)
	{
		Console.WriteLine("Scene loaded: " + scene.name);
		if (scene.name == "Menu")
			Menu();
		if (scene.name == "LevelSelection")
			LevelSelection();
	}

	/// <summary>The object that the first scene holds and keeps: ads, purchases, promotion and the event system.</summary>
	public static GameObject Persistent()
	{
		var go = Blank.Root("GameConfigs");
		go.AddComponent<GirlGameConfigs>().skus = new[] { "remove_ads", "unlock_all", "unlock_all_offer", "coins" };
		go.AddComponent<CallBAcksVideoInapps>();
		go.AddComponent<BribeviaMoreGames>();
		go.AddComponent<DontDestroyOnLoad>();
		go.AddComponent<EventSystem>();
		go.SetActive(true);
		return go;
	}

	public static Menu Menu()
	{
		var root = Blank.Root("Menu");
		var menu = Blank.MainCamera<Menu>(root.transform);
		menu.cam = menu.GetComponent<Camera>();
		menu.cam.orthographicSize = 3f;
		menu.camspeed = 1f;
		menu.titles = Blank.Hidden(Blank.Objs("title", 4, root.transform));
		menu.loves = Blank.Hidden(Blank.Objs("heart", 6, root.transform));
		menu.remaining = Blank.Hidden(Blank.Objs("remaining", 4, root.transform));
		menu.clouds = Blank.Objs("cloud", 3, root.transform);
		menu.speeds = new[] { 1f, 2f, 3f };
		// Program finds "Play" by name, which works only after the root is switched on, since Find
		// skips inactive objects.
		menu.allobjs = new[] { Blank.Obj("Play", root.transform), Blank.Obj("logo", root.transform) };
		Blank.Fill(menu, root.transform, 6);
		root.SetActive(true);
		return menu;
	}

	public static LevelSelection LevelSelection()
	{
		var root = Blank.Root("LevelSelection");
		var map = Blank.MainCamera<LevelSelection>(root.transform);
		map.levelselectionobj = Blank.Obj("levelselection", root.transform);
		map.vh = Blank.Obj("map", map.levelselectionobj.transform);
		// Each tile later gets two children of its own, placed under the map object rather than
		// the root.
		map.levels = Blank.Hidden(Blank.Objs("tile", 9, map.vh.transform));
		foreach (var tile in map.levels)
			Blank.Kids(tile, 2);
		map.movingobjs = Blank.Objs("cloud", 10, root.transform);
		map.movingdest = Blank.Objs("cloudend", 10, root.transform);
		map.love = Blank.Hidden(Blank.Objs("unlockmarker", 1, map.vh.transform))[0];
		Blank.Fill(map, root.transform, 6);
		root.SetActive(true);
		return map;
	}
}
