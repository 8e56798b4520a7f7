/*
 * Builds Level 6 from blank objects: a scrolling tool bar, three drop spots, a fire with two
 * flames, sixteen dust specks, two smoke patches, a table holding the puzzle, and a seven-piece
 * puzzle panel. It then plays the level through pointer presses, moves and releases at screen
 * points. The constructor lays everything out in canvas units and lets ten seconds pass, so the
 * level's opening has run before either test starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Level 6 on a canvas of 100 units a world unit.</summary>
public class CleanUpTests : SceneTest
{
	readonly Level6 level;
	readonly Level6Puzzle puzzle;
	readonly GameObject fire;

	public CleanUpTests()
	{
		Scenes.Persistent();
		level = Level<Level6>(3, 0.01f);
		level.holder = Blank.Obj("bar", canvas, 0f, -380f);
		level.sideobjs = Blank.Objs("tool", 3, level.holder.transform);
		level.remainingobjs = Blank.Objs("item", 3, level.holder.transform);
		// In bar coordinates, the tools sit at x -700, -550 and -400 and the items at -250, -100
		// and 50, each 150 apart. The spots lie on the canvas at x -300, -150 and 0, and 10 units
		// deeper.
		for (int i = 0; i < 3; i++)
		{
			Blank.Box(level.sideobjs[i], 100f, 100f).transform.localPosition = new Vector3(-700f + 150f * i, 0f);
			Blank.Box(level.remainingobjs[i], 100f, 100f).transform.localPosition = new Vector3(-250f + 150f * i, 0f);
			level.dobjs[i] = Blank.Obj("spot" + i, canvas, -300f + 150f * i, -200f, 10f);
			Blank.Box(level.dobjs[i], 80f, 80f);
		}
		Blank.Hidden(level.mainobjs);
		Blank.Kids(level.fireestinguisher, 1);
		Blank.Kids(level.vaccumcleaner, 1);
		fire = Blank.Obj("fire", canvas, 300f, 200f);
		fire.AddComponent<AudioSource>();
		level.flames = new[] { Blank.Obj("flame0", fire.transform), Blank.Obj("flame1", fire.transform, 40f) };
		foreach (var flame in level.flames)
			Blank.Box(flame, 60f, 60f);
		// Sixteen specks are placed 20 apart, from x 100 to x 400 at y -100.
		level.dustparticles = Enumerable.Range(0, 16).Select(i => Blank.Obj("dust" + i, canvas, 100f + 20f * i, -100f)).ToArray();
		foreach (var dust in level.dustparticles)
			Blank.Box(dust, 15f, 15f);
		level.smoke = new[] { Blank.Obj("smoke0", canvas, -300f, 150f, 10f), Blank.Obj("smoke1", canvas, -500f, 150f, 10f) };
		foreach (var smoke in level.smoke)
			Blank.Box(smoke, 100f, 100f);
		var table = Blank.Obj("table", canvas, 500f, 0f);
		Blank.Box(table, 200f, 200f).center = new Vector3(0f, 0f, 10f);
		level.puzzleobj = Blank.Obj("puzzle", table.transform);
		// The puzzle's collider starts switched off. The main test checks that it is still off
		// after the smoke stage.
		Blank.Box(level.puzzleobj, 100f, 100f).enabled = false;
		Blank.Kids(level.girltext, 3);
		Blank.Kids(level.boytext, 3);

		puzzle = Panel<Level6Puzzle>("puzzlemain", 7);
		level.puzzlemain = puzzle.gameObject;
		level.downstrip = puzzle.downstrip = Blank.Obj("puzzlestrip", canvas, 0f, -300f);
		puzzle.maincam = level.gameObject;
		for (int i = 0; i < 7; i++)
		{
			Blank.Box(puzzle.mainobjs[i], 100f, 100f).transform.parent = level.downstrip.transform;
			puzzle.mainobjs[i].transform.localPosition = new Vector3(-450f + 150f * i, 0f);
			puzzle.dummyobjs[i].transform.localPosition = new Vector3(-450f + 150f * i, 150f, 10f);
			Blank.Box(puzzle.dummyobjs[i], 100f, 100f);
		}
		Blank.Hidden(level.puzzlemain, level.downstrip, level.helparrow4, level.fireestinguisher, level.vaccumcleaner, level.scrub);
		SwitchOn(level);
		Host.Run(10f);
	}

	/// <summary>
	/// Converts a canvas point into the screen point that the Host pointer calls take.
	/// </summary>
	static Vector3 Canvas(float x, float y) => Host.ScreenPoint(canvas.TransformPoint(new Vector3(x, y)));

	[Fact]
	public void FireDustSmokeItemsAndPuzzleInTurn()
	{
		Host.Press(At(level.sideobjs[1]));
		Host.Release();
		Assert.False(level.vaccumcleaner.activeSelf);
		Host.Press(At(level.sideobjs[0]));
		Host.Move(Canvas(0f, 200f));
		// After 100 frames of spraying, the fire's scale is about half, and its sound volume
		// equals that scale exactly.
		Host.Step(100);
		Assert.InRange(fire.transform.localScale.x, 0.45f, 0.55f);
		Assert.Equal(fire.transform.localScale.x, fire.GetComponent<AudioSource>().volume);
		Host.Step(100);
		Host.Release();
		Assert.True(level.firecompleted);
		Assert.Equal(Vector3.zero, fire.transform.localScale);
		Host.Run(8f);

		Host.Press(At(level.sideobjs[2]));
		Host.Release();
		Assert.False(level.scrub.activeSelf);
		Host.Press(At(level.sideobjs[1]));
		Host.Move(Canvas(-100f, -100f));
		Host.Step(20);
		Host.Release();
		Assert.Equal(16, level.dustcount);
		Assert.True(level.vaccumcompleted);
		Host.Run(5f);

		Host.Press(At(level.remainingobjs[0]));
		Host.Release();
		Assert.False(level.mainobjs[0].activeSelf);
		var smoke = level.smoke.Select(s => s.GetComponent<Image>()).ToArray();
		Host.Press(At(level.sideobjs[2]));
		Host.Move(At(level.smoke[0]));
		// Moving onto a patch brings its alpha to 0.99, and five still frames leave it there, so
		// fading follows pointer moves rather than time.
		Assert.Equal(0.99f, smoke[0].color.a, 4);
		Host.Step(5);
		Assert.Equal(0.99f, smoke[0].color.a, 4);
		foreach (var patch in smoke)
		{
			// Alpha is set near zero so that a few moves finish each patch. The offset alternates
			// between -5 (i = 0) and +5 (i = 1), so every move changes the point. The loop stops
			// as soon as the patch's Image is destroyed.
			patch.color = new Color(1f, 1f, 1f, 0.03f);
			for (int i = 0; i < 10 && patch; i++)
				Host.Move(At(patch.gameObject) + new Vector3(i % 2 * 10f - 5f, 0f));
			Assert.False(patch);
		}
		Host.Release();
		Assert.Equal(2, level.smokecount);
		Assert.True(level.dustcompleted);
		Host.Run(4f);

		Assert.False(level.puzzleobj.GetComponent<BoxCollider>().enabled);
		for (int i = 0; i < 3; i++)
			Drag(level.remainingobjs[i], level.dobjs[i]);
		// Dropping the three items on their spots brings finalno to 6 and shows the help arrow for
		// the puzzle.
		Assert.Equal(6, level.finalno);
		Assert.True(level.helparrow4.activeSelf);
		Host.Press(At(level.puzzleobj));
		Host.Release();
		Host.Run(1.5f);
		Assert.True(level.puzzlemain.activeSelf && level.downstrip.activeSelf);
		var home = puzzle.mainobjs[0].transform.localPosition;
		// A piece dropped on the wrong slot returns to its starting position.
		Drag(puzzle.mainobjs[0], puzzle.dummyobjs[1]);
		Host.Run(0.5f);
		Assert.Equal(home, puzzle.mainobjs[0].transform.localPosition);
		for (int i = 0; i < 7; i++)
			Drag(puzzle.mainobjs[i], puzzle.dummyobjs[i]);
		Assert.Equal(7, puzzle.totalcount);
		Assert.False(level.downstrip.activeSelf);
		Host.Run(4f);
		// After the last piece, piece 0 rests on its slot and the done button is showing.
		OnSpot(puzzle.dummyobjs[0], puzzle.mainobjs[0]);
		Assert.True(level.done.activeSelf);
		Done(level.LevelActions);
	}

	[Fact]
	public void ToolBarScrollsOneStepASecondWithinItsEnds()
	{
		var bar = level.holder.transform;
		// The bar moves in steps of 200 between x 0 and x -800, and it accepts one step per
		// second. Left at 0 does nothing. Two quick Rights give only -200. The loop's Rights at 1,
		// 2 and 3 seconds reach -400, -600 and -800, and the fourth is held at the -800 end. One
		// Left then gives -600.
		level.Left();
		Host.Run(0.5f);
		Assert.Equal(0f, bar.localPosition.x);
		level.Right();
		level.Right();
		Host.Run(0.5f);
		Assert.Equal(-200f, bar.localPosition.x);
		for (int i = 0; i < 4; i++)
		{
			Host.Run(0.5f);
			level.Right();
			Host.Run(0.5f);
		}
		Assert.Equal(-800f, bar.localPosition.x);
		level.Left();
		Host.Run(0.5f);
		Assert.Equal(-600f, bar.localPosition.x);
	}
}
