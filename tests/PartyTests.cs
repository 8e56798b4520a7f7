/*
 * Tests levels 7 and 8 and the Gift shuffle. Pieces builds a hidden holder of boxed pieces stacked
 * 100 units apart, and the levels show each holder when its stage comes up. Level 7 is given
 * leaves, flowers, butterflies and ribbons to drag onto the wreath. Level 8 is given twenty
 * decorations to match to their spots, followed by the cake, the gifts and the ribbon chosen in
 * level 7. The last test checks where the gifts end after the shuffle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 7 and 8 and the gifts, on canvases of 100 units a world unit.</summary>
public class PartyTests : SceneTest
{
	public PartyTests() => Scenes.Persistent();

	static GameObject[] Pieces(string name, int count, float x, float y)
	{
		var holder = Blank.Obj(name, canvas);
		var pieces = Blank.Objs(name, count, holder.transform);
		for (int i = 0; i < count; i++)
		{
			// Piece i sits at (x, y - 100i), so with y 300 three pieces sit at 300, 200 and 100.
			pieces[i].transform.localPosition = new Vector3(x, y - 100f * i);
			Blank.Box(pieces[i], 80f, 80f);
		}
		Blank.Hidden(holder);
		return pieces;
	}

	[Fact]
	public void Level7DecoratesTheWreathStageByStageAndKeepsTheRibbon()
	{
		var level = Level<Level7>(7, 0.01f);
		level.round = Blank.Obj("round", canvas, 0f, 0f, 10f);
		Blank.Box(level.round, 600f, 600f);
		level.leaves = Pieces("leaf", 3, -700f, 300f);
		level.flowers = Pieces("flower", 7, -550f, 300f);
		level.butterflies = Pieces("butterfly", 5, 550f, 300f);
		level.ribbons = Pieces("ribbon", 3, 700f, 300f);
		level.leavesholder = level.leaves[0].transform.parent.gameObject;
		level.flowersholder = level.flowers[0].transform.parent.gameObject;
		level.butterfliesholder = level.butterflies[0].transform.parent.gameObject;
		level.ribbonsholder = level.ribbons[0].transform.parent.gameObject;
		Blank.Hidden(level.finaleffect);
		level.dleaves[0].transform.localPosition = new Vector3(-200f, 150f);
		level.dribbon.transform.localPosition = new Vector3(0f, -250f);
		SwitchOn(level);
		Host.Run(7f);

		// Each stage's next pieces stay hidden until every piece of the current stage is dropped
		// on round. Each dropped piece loses its collider, and the next stage is fully shown
		// within 4.5 seconds.
		foreach (var (stage, next) in new[] { (level.leaves, level.flowers), (level.flowers, level.butterflies), (level.butterflies, level.ribbons) })
		{
			for (int i = 0; i < stage.Length; i++)
			{
				Assert.False(next[0].activeInHierarchy);
				Drag(stage[i], level.round);
				Assert.False(stage[i].GetComponent<BoxCollider>().enabled);
			}
			Host.Run(4.5f);
			Assert.All(next, piece => Assert.True(piece.activeInHierarchy));
		}
		OnSpot(level.dleaves[0], level.leaves[0]);
		Assert.False(level.done.activeSelf);
		// The first ribbon dropped shows done with ribbonnum 0.
		Drag(level.ribbons[0], level.round);
		Assert.True(level.done.activeSelf);
		Assert.Equal(0, Level7.ribbonnum);
		Host.Run(0.25f);
		// A second ribbon replaces the first. ribbonnum becomes 1, and ribbon 0 goes back to
		// ribbonsholder with its collider on and its position at ribbonspos[0].
		Drag(level.ribbons[1], level.round);
		Assert.Equal(1, Level7.ribbonnum);
		Assert.Same(level.ribbonsholder.transform, level.ribbons[0].transform.parent);
		Assert.True(level.ribbons[0].GetComponent<BoxCollider>().enabled);
		// A ribbon dropped on itself misses round, so the choice stays 1 and ribbon 1 stays on
		// dribbon.
		Drag(level.ribbons[2], level.ribbons[2]);
		Host.Run(1f);
		Assert.Same(level.dribbon.transform, level.ribbons[1].transform.parent);
		Assert.Equal(1, Level7.ribbonnum);
		Assert.Equal(level.ribbonspos[0].x, level.ribbons[0].transform.position.x, 3);
		Assert.Equal(level.ribbonspos[0].y, level.ribbons[0].transform.position.y, 3);
		OnSpot(level.dribbon, level.ribbons[1]);
		// Done shows finaleffect, and LevelComplete loads within 3 seconds with ribbonnum still 1.
		Tap(() => level.LevelActions("Done"));
		Assert.True(level.finaleffect.activeSelf);
		Host.Run(3f);
		Assert.Equal("LevelComplete", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Level7.ribbonnum);
	}

	[Fact]
	public void Level8TakesTwentyDecorationsThenCakeGiftsAndTheChosenRibbon()
	{
		// ribbonnum 2 selects ribbons[2] as the sprite that Bokehclicked puts on the ribbon.
		Level7.ribbonnum = 2;
		var level = Level<Level8>(20, 0.01f);
		for (int i = 0; i < 20; i++)
		{
			// Decoration i sits at column i % 10 and row i / 10, and its spot sits 600 units
			// higher at z 200. For example, decoration 13 is at (-150, -400) and its spot is at
			// (-150, 200).
			Blank.Box(level.objs[i], 60f, 60f).transform.localPosition = new Vector3(-450f + 100f * (i % 10), -300f - 100f * (i / 10));
			Blank.Box(level.dobjs[i], 60f, 60f).transform.localPosition = new Vector3(-450f + 100f * (i % 10), 300f - 100f * (i / 10), 200f);
		}
		level.gifts = Blank.Hidden(Blank.Objs("gift", 3, canvas));
		Blank.Hidden(level.cakes);
		Blank.Hidden(level.giftbutton, level.bokeh, level.mbokeh);
		SwitchOn(level);
		Host.Run(7f);

		// A piece dropped on the wrong spot returns to pos[0] within half a second and stays
		// draggable.
		Drag(level.objs[0], level.dobjs[1]);
		Host.Run(0.5f);
		Assert.Equal(level.pos[0].x, level.objs[0].transform.position.x, 3);
		Assert.True(level.objs[0].GetComponent<BoxCollider>().enabled);
		// twins holds pairs of pieces that are accepted on each other's spots, and at ^ 1 finds
		// the partner. For piece 5, at is 0, so it goes to spot 14. For piece 14, at is 1, so it
		// goes to spot 5. A piece not in the list goes to its own spot.
		int[] twins = { 5, 14, 6, 16, 7, 8, 9, 17, 18, 19 };
		for (int j = 0; j < 20; j++)
		{
			int at = System.Array.IndexOf(twins, j);
			int spot = at < 0 ? j : twins[at ^ 1];
			Drag(level.objs[j], level.dobjs[spot]);
			Assert.Same(level.dobjs[spot].transform, level.objs[j].transform.parent);
		}
		// Once all twenty are placed, totalcount is 20 and the cake holder shows. CakeActions(1)
		// leads to cakes[1] and the gift button.
		Assert.Equal(20, level.totalcount);
		Assert.True(level.cakeholder.activeSelf);
		level.CakeActions(1);
		Host.Run(1f);
		OnSpot(level.dobjs[0], level.objs[0]);
		OnSpot(level.dobjs[14], level.objs[5]);
		Assert.True(level.cakes[1].activeSelf && level.giftbutton.activeSelf);
		// Gift shows all three gifts and bokeh within 3 seconds. Bokehclicked sets the chosen
		// ribbon sprite and shows mbokeh, and done shows 4 seconds later.
		level.Gift();
		Host.Run(3f);
		Assert.All(level.gifts, gift => Assert.True(gift.activeSelf));
		Assert.True(level.bokeh.activeSelf);
		level.Bokehclicked();
		Assert.Same(level.ribbons[2], level.ribbon.GetComponent<Image>().sprite);
		Assert.True(level.mbokeh.activeSelf);
		Host.Run(4f);
		Assert.True(level.done.activeSelf);
		Done(level.LevelActions);
	}

	[Fact]
	public void GiftsEndOnThreeDifferentSlots()
	{
		// The Gift component runs on its own root, and the gifts' starting local x values become
		// the slots. At 2.5 seconds every gift is at world x 0. By 4.5 seconds the gifts are back
		// on the three slots in shuffled order, r1, r2 and r3 are all different, and gift 1 is at
		// slots[r2].
		var root = Blank.Root("party");
		var gift = Blank.Obj("gifts", root.transform).AddComponent<Gift>();
		gift.gifts = Blank.Objs("gift", 3, root.transform);
		Blank.Fill(gift, root.transform, 3);
		root.SetActive(true);
		var slots = gift.gifts.Select(g => g.transform.localPosition.x).ToArray();
		Host.Run(2.5f);
		Assert.All(gift.gifts, g => Assert.Equal(0f, g.transform.position.x));
		Host.Run(2f);
		Assert.Equal(slots, gift.gifts.Select(g => g.transform.localPosition.x).OrderBy(x => x));
		Assert.Equal(3, new[] { gift.r1, gift.r2, gift.r3 }.Distinct().Count());
		Assert.Equal(slots[gift.r2], gift.gifts[1].transform.localPosition.x);
	}
}
