/*
 * Builds Levels 1 and 2 from blank objects and plays their dress-up flow. Category buttons fill
 * the lower strip with item sprites and lock badges, and items put sprites on the character's
 * layers. Locked items unlock through PlayerPrefs keys, and finishing moves to another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DressUpTests : SceneTest
{
	public DressUpTests() => Scenes.Persistent();

	/// <summary>Level 1: strip items with their lock badge as child 0, the girl's layers with their effect.</summary>
	internal static Level1 Girl()
	{
		var level = Level<Level1>();
		Strip(level.downobjs, level.downstrip);
		Layers(level.girlobjs, level.girl);
		SwitchOn(level);
		return level;
	}

	static void Strip(GameObject[] items, GameObject strip)
	{
		foreach (var item in items)
			Blank.Kids(item, 1).transform.parent = strip.transform;
	}

	static void Layers(GameObject[] layers, GameObject body)
	{
		foreach (var layer in layers)
		{
			layer.transform.parent = body.transform;
			layer.AddComponent<_2dxFX_LightningBolt>();
		}
	}

	/// <summary>
	/// A layer counts as worn only while its Image is enabled, so a hidden layer gives null even if
	/// it still holds a sprite.
	/// </summary>
	static Sprite Worn(GameObject layer) => layer.GetComponent<Image>().enabled ? layer.GetComponent<Image>().sprite : null;

	[Fact]
	public void Level1PicksMakeUpUnlocksByVideoAndFinishes()
	{
		var level = Girl();
		// The starting values of GirlLock30 to GirlLock33, read in order, mark items 0 and 2 open
		// and items 1 and 3 locked.
		Assert.Equal("1010", "" + PlayerPrefs.GetInt("GirlLock30") + PlayerPrefs.GetInt("GirlLock31") + PlayerPrefs.GetInt("GirlLock32") + PlayerPrefs.GetInt("GirlLock33"));
		Assert.Null(Worn(level.girlobjs[0]));
		Host.Run(9f);
		Assert.All(level.sideobjs, o => Assert.True(o.activeSelf));
		Assert.True(level.pause.activeSelf && level.home.activeSelf);

		level.SideObjActions(1);
		Host.Run(1.5f);
		Assert.Equal(0f, level.downstrip.transform.position.x);
		for (int i = 0; i < 4; i++)
		{
			Assert.Same(level.lipstickdown[i], level.downobjs[i].GetComponent<Image>().sprite);
			Assert.Equal(level.lipstickdown[i].rect.height, level.downobjs[i].GetComponent<RectTransform>().sizeDelta.y);
			Assert.Equal(i % 2 == 1, Locked(level.downobjs[i]));
		}
		// Choosing the category already shown leaves the strip where it is, at x 0.
		level.SideObjActions(1);
		Host.Run(0.6f);
		Assert.Equal(0f, level.downstrip.transform.position.x);

		level.GirlMakeupActions(2);
		Assert.Same(level.lipstickup[2], Worn(level.girlobjs[0]));
		Assert.True(level.girlobjs[0].GetComponent<_2dxFX_LightningBolt>().enabled);
		// The lightning effect on the layer switches itself off within half a second.
		Host.Run(0.5f);
		Assert.False(level.girlobjs[0].GetComponent<_2dxFX_LightningBolt>().enabled);
		// Tapping locked item 1 unlocks it but keeps lipstick 2 on the girl.
		level.GirlMakeupActions(1);
		Assert.Equal(1, PlayerPrefs.GetInt("GirlLock01"));
		Assert.False(Locked(level.downobjs[1]));
		Assert.Same(level.lipstickup[2], Worn(level.girlobjs[0]));

		for (int n = 2; n <= 4; n++)
		{
			level.SideObjActions(n);
			Host.Run(1.5f);
		}
		Assert.Same(level.powderdown[3], level.downobjs[3].GetComponent<Image>().sprite);
		// Done appears only once a powder is worn on layer 3.
		Assert.False(level.done.activeSelf);
		level.GirlMakeupActions(0);
		Assert.Same(level.powderup[0], Worn(level.girlobjs[3]));
		Assert.True(level.done.activeSelf);
		Tap(() => level.LevelActions("Done"));
		Assert.True(level.finalefffect.activeSelf);
		Assert.False(level.done.activeSelf);
		// The scene changes 3 seconds after Done: at 2.9 seconds the starting scene is still
		// active, and at 3.0 seconds it is LevelComplete.
		Host.Run(2.9f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		Host.Run(0.1f);
		Assert.Equal("LevelComplete", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Level2DressesTheBoyOnItsOwnLocksAndGoesHome()
	{
		var level = Level<Level2>();
		Strip(level.downobjs, level.downstrip);
		Layers(level.boyobjs, level.boy);
		SwitchOn(level);
		// Level 2 keeps its own BoyLock keys, and its setup leaves GirlLock02 at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("BoyLock03"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoyLock02"));
		Assert.Equal(0, PlayerPrefs.GetInt("GirlLock02"));
		Host.Run(9f);
		level.SideObjActions(1);
		Host.Run(1.5f);
		Assert.Same(level.hairdown[3], level.downobjs[3].GetComponent<Image>().sprite);
		Assert.True(Locked(level.downobjs[3]));

		level.boyMakeupActions(2);
		var hair = level.boyobjs[0];
		Assert.Same(level.hairup[2], Worn(hair));
		Assert.Equal(level.hairup[2].rect.width, hair.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(213f, hair.transform.localPosition.y);
		// The first tap on locked item 3 only unlocks it, and the second tap wears it. Hair 3 sits
		// at local y 183.8 where hair 2 sat at 213, so the layer's position is set per item.
		level.boyMakeupActions(3);
		Assert.Equal(1, PlayerPrefs.GetInt("BoyLock03"));
		Assert.False(Locked(level.downobjs[3]));
		Assert.Same(level.hairup[2], Worn(hair));
		level.boyMakeupActions(3);
		Assert.Same(level.hairup[3], Worn(hair));
		Assert.Equal(183.8f, hair.transform.localPosition.y);

		for (int n = 2; n <= 4; n++)
			level.SideObjActions(n);
		level.boyMakeupActions(0);
		Assert.True(level.done.activeSelf);
		Tap(() => level.LevelActions("Home"));
		Host.Run(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
