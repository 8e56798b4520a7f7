/*
 * Covers the scrampos slot list and levels 4 and 5. Grid lays out count children in rows of the
 * given number of columns, step apart, rightward and downward from (x, y). Level 4 is checked for
 * its shuffled start, its piece-to-target matching and its finish. Level 5 is checked for its
 * background picker, the camera snaps, and the 20-piece puzzles for both pictures through
 * BoyPuzzle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : SceneTest
{
	public PuzzleTests() => Scenes.Persistent();

	static GameObject Grid(string name, Transform parent, int count, int columns, float x, float y, float step, float z = 0f)
	{
		var holder = Blank.Obj(name, parent);
		for (int i = 0; i < count; i++)
			Blank.Obj(name + i, holder.transform, x + i % columns * step, y - i / columns * step, z);
		return holder;
	}

	[Fact]
	public void ScramposCollectsItsChildrenInOrder()
	{
		var slots = Blank.Kids(Blank.Obj("slots"), 3);
		var pos = slots.AddComponent<scrampos>().pos;
		// pos lists the children in sibling order.
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => slots.transform.GetChild(i)), pos);
	}

	[Fact]
	public void Level4PlacesNinePiecesOnTheirOwnTargets()
	{
		var level = Level<Level4>(15);
		var slots = Grid("slot", canvas, 15, 5, -6f, -1f, 1.5f);
		slots.AddComponent<scrampos>();
		level.pos = new[] { slots };
		var targets = Grid("target", canvas, 15, 5, -3f, 4f, 1.2f, 1f);
		level.alpha = Enumerable.Range(1, 15).Select(n => Blank.Obj(n.ToString(), canvas)).ToArray();
		for (int i = 0; i < 15; i++)
		{
			level.alpha[i].tag = "Player";
			Blank.Box(level.alpha[i], 0.8f, 0.8f);
			var target = targets.transform.GetChild(i).gameObject;
			Blank.Box(target, 0.8f, 0.8f);
			var element = target.AddComponent<Level4Element>();
			element.no = i;
			element.upimg = Blank.Sprite("whole" + i, 90f, 70f);
			element.effect = Blank.Obj("effect");
		}
		Blank.Hidden(level.alpha);
		SwitchOn(level);
		Host.Run(2f);
		// After the start every piece is shown, and all 15 sit on different slot positions.
		var slotPositions = slots.GetComponent<scrampos>().pos.Select(s => s.position).ToList();
		Assert.All(level.alpha, piece => Assert.True(piece.activeSelf));
		Assert.Equal(15, level.alpha.Select(piece => slotPositions.IndexOf(piece.transform.position)).Where(i => i >= 0).Distinct().Count());

		GameObject Target(int i) => targets.transform.GetChild(i).gameObject;
		// A matching drop turns off the piece's collider and gives it the target's upimg, sized to
		// that sprite's width of 90.
		Drag(level.alpha[0], Target(0));
		Assert.False(level.alpha[0].GetComponent<BoxCollider>().enabled);
		Assert.Same(Target(0).GetComponent<Level4Element>().upimg, level.alpha[0].GetComponent<Image>().sprite);
		Assert.Equal(90f, level.alpha[0].GetComponent<RectTransform>().sizeDelta.x);
		// A piece dropped on another piece's target, or on pausepage, returns home within 0.2
		// seconds with its collider on, and totalitems stays 1.
		var home = level.alpha[1].transform.position;
		Drag(level.alpha[1], Target(0));
		Drag(level.alpha[2], level.pausepage);
		Host.Run(0.2f);
		Assert.Equal(home, level.alpha[1].transform.position);
		Assert.True(level.alpha[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, level.totalitems);

		// Nine matched pieces out of fifteen finish the level. downtext shows at once and done
		// shows 3 seconds later.
		for (int i = 1; i < 9; i++)
			Drag(level.alpha[i], Target(i));
		Assert.True(level.downtext.activeSelf);
		Assert.False(level.done.activeSelf);
		Host.Run(3f);
		Assert.True(level.done.activeSelf);
		var before = level.alpha.Select(piece => piece.transform.position).ToArray();
		// Pressing B moves the pieces.
		Host.Key(KeyCode.B);
		Assert.NotEqual(before, level.alpha.Select(piece => piece.transform.position));
		Done(level.LevelActions);
	}

	[Fact]
	public void Level5SnapsBothPicturesAndFinishes()
	{
		var level = Level<Level5>(4, 0.01f);
		var puzzle = Panel<BoyPuzzle>("puzzles", 20);
		level.puzzles = puzzle.gameObject;
		puzzle.mainobj = level.gameObject;
		// The panel's own children move to the canvas so that the 20 boxed grid pieces moved in
		// below become its only children, and they are used as the slots in order.
		foreach (Transform blank in puzzle.transform)
			blank.parent = canvas;
		var slots = Grid("piece", canvas, 20, 5, -400f, 250f, 120f, 10f);
		while (slots.transform.childCount > 0)
			Blank.Box(slots.transform.GetChild(0).gameObject, 80f, 80f).transform.parent = puzzle.transform;
		// Both picture sets are stacked at one point with step 0, while the dummy1 spots are
		// spread 100 units apart.
		puzzle.boyobj = Grid("piece", canvas, 20, 10, -450f, -250f, 0f);
		puzzle.girlobj = Grid("piece", canvas, 20, 10, -450f, -250f, 0f);
		puzzle.dummy1 = Grid("spot", canvas, 20, 10, -450f, -250f, 100f);
		foreach (Transform piece in puzzle.boyobj.transform.Cast<Transform>().Concat(puzzle.girlobj.transform.Cast<Transform>()))
		{
			piece.gameObject.AddComponent<BoxCollider>();
			piece.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
		}
		Blank.Hidden(puzzle.boyobj, puzzle.girlobj, puzzle.niceobj, puzzle.done, puzzle.downobj, level.finaleffect);
		Blank.Kids(level.sidebg, 1);
		SwitchOn(level);
		Host.Run(6f);

		// BGButtonClicked shows downobjs, and BoyClicked at this point leaves cam hidden.
		// BGActions(2) puts upimg[2] on sidebg's child and shows done, and Done hides downstrip.
		level.BGButtonClicked();
		Host.Run(1.5f);
		Assert.All(level.downobjs, o => Assert.True(o.activeSelf));
		level.BoyClicked();
		Assert.False(level.cam.activeSelf);
		level.BGActions(2);
		Assert.Same(level.upimg[2], level.sidebg.transform.GetChild(0).GetComponent<Image>().sprite);
		Assert.True(level.done.activeSelf);
		level.Done();
		Host.Run(1f);
		Assert.False(level.downstrip.activeSelf);

		// For each picture, choosing it shows cam. Snap hides cam within 8 seconds and gives the
		// 20 pieces the t3 or g3 sprites at half scale.
		foreach (var (choose, pictures, sprites) in new[] { ((System.Action)level.BoyClicked, puzzle.boyobj, puzzle.t3), (level.GirlClicked, puzzle.girlobj, puzzle.g3) })
		{
			choose();
			Assert.True(level.cam.activeSelf);
			level.Snap();
			Host.Run(8f);
			Assert.False(level.cam.activeSelf);
			var pieces = pictures.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			var slot = puzzle.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			Assert.Equal(sprites, pieces.Select(p => p.GetComponent<Image>().sprite));
			Assert.Equal(0.5f, pieces[0].transform.localScale.x);
			var spot = pieces[0].transform.localPosition;
			// A piece dropped on the wrong slot returns to its place. A piece dropped on its own
			// slot takes that slot's local position. The twentieth correct drop shows niceobj, and
			// done shows 2.5 seconds later.
			Drag(pieces[0], slot[1]);
			Host.Run(0.5f);
			Assert.Equal((Vector2)spot, (Vector2)pieces[0].transform.localPosition);
			for (int i = 0; i < 20; i++)
				Drag(pieces[i], slot[i]);
			Assert.Equal(slot[7].transform.localPosition, pieces[7].transform.localPosition);
			Assert.True(puzzle.niceobj.activeSelf);
			Host.Run(2.5f);
			Assert.True(puzzle.done.activeSelf);
			puzzle.Done();
			Host.Run(1.5f);
		}
		// After both pictures are done, finaleffect shows and LevelComplete loads 1.5 seconds
		// later.
		Assert.True(level.finaleffect.activeSelf);
		Host.Run(1.5f);
		Assert.Equal("LevelComplete", SceneManager.GetActiveScene().name);
	}
}
