/*
 * Tests pointer handling by DragObjectBase and Test under a scene root that has a main camera.
 * Tool places a boxed DragObjectBase at a world point with a LockObj child. The first test follows
 * holding, dragging, releasing, pressing at half time scale and cloning. Its handlers on the
 * static hold and release events are removed in finally so that they do not count in later tests.
 * The second test checks the copy that is spawned when a Player-tagged object is pressed.
 */
using System;
using UnityEngine;
using Xunit;

public class PointerTests : SceneTest
{
	readonly GameObject root;

	public PointerTests() => Blank.MainCamera((root = Blank.Root("scene")).transform);

	DragObjectBase Tool(string name, float x, float y)
	{
		var tool = Blank.Obj(name, root.transform, x, y);
		Blank.Box(tool);
		var drag = tool.AddComponent<DragObjectBase>();
		drag.LockObj = Blank.Obj(name + "lock", tool.transform);
		return drag;
	}

	static Vector3 World(Vector3 screen) => Camera.main.ScreenToWorldPoint(screen);

	[Fact]
	public void ToolsAreHeldDraggedReleasedAndCloned()
	{
		var tool = Tool("tool", 2f, 1f);
		var locked = Tool("locked", -2f, 1f);
		// With isLock set to 0, the tool's LockObj shows, while tool's LockObj stays hidden.
		locked.isLock = 0;
		var source = Tool("source", 0f, -2f);
		var template = Tool("template", 6f, 4f);
		source.ShouldClone = source.ImCloneMovable = true;
		source.cloneObject = template.gameObject;
		int held = 0, released = 0;
		DragObjectBase.ToolHolded hold = () => held++;
		DragObjectBase.ToolRelease release = () => released++;
		DragObjectBase.toolHoldEvent += hold;
		DragObjectBase.toolReleaseEvent += release;
		try
		{
			root.SetActive(true);
			Assert.False(tool.LockObj.activeSelf);
			Assert.True(locked.LockObj.activeSelf);
			// The grab point (2.2, 1.1) is just off the tool's centre at (2, 1). After a 60-step
			// drag, the tool sits at (-0.2, 0.4) from the pointer's world point, at z -9.2.
			var grab = Host.ScreenPoint(new Vector3(2.2f, 1.1f));
			Host.Press(grab);
			Assert.Equal(1, held);
			var to = grab + new Vector3(120f, -60f);
			Host.Move(to);
			Host.Step(60);
			var expected = World(to) + new Vector3(-0.2f, 0.4f);
			Assert.Equal(expected.x, tool.transform.position.x, 3);
			Assert.Equal(expected.y, tool.transform.position.y, 3);
			Assert.Equal(-9.2f, tool.transform.position.z, 3);
			Host.Release();
			Assert.Equal(1, released);
			// After release the tool is back at x 2 and z 0 within 150 steps.
			Host.Step(150);
			Assert.Equal(2f, tool.transform.position.x, 3);
			Assert.Equal(0f, tool.transform.position.z, 3);

			// At half time scale a press does not raise the hold event.
			Time.timeScale = 0.5f;
			Host.Press(At(tool.gameObject));
			Host.Release();
			Assert.Equal(1, held);
			Time.timeScale = 1f;

			// Pressing the source spawns template(Clone) at z -9, and the clone follows the
			// pointer while the source stays at (0, -2). On release the clone is destroyed within
			// 0.2 seconds, and the template is kept.
			Host.Press(At(source.gameObject));
			var clone = GameObject.Find("template(Clone)");
			Assert.Equal(-9f, clone.transform.position.z);
			Host.Step();
			Host.Move(Host.ScreenPoint(new Vector3(-5f, 3f)));
			Host.Step(60);
			Assert.Equal(-5f, clone.transform.position.x, 2);
			Assert.Equal(Vector3.zero + new Vector3(0f, -2f), source.transform.position);
			Host.Release();
			Host.Run(0.2f);
			Assert.False(clone);
			Assert.True(template);
		}
		finally
		{
			DragObjectBase.toolHoldEvent -= hold;
			DragObjectBase.toolReleaseEvent -= release;
		}
	}

	[Fact]
	public void PressOnAPlayerSpawnsACopyThatFollowsThePointer()
	{
		// Test is filled on the root's first child. Pressing the Player names t2 t1(Clone) and
		// logs "working". t2 then follows the pointer's world point at z 0.
		var test = Blank.Fill(root.transform.GetChild(0).gameObject.AddComponent<Test>(), root.transform, 1);
		var player = Blank.Obj("player", root.transform, 3f, 2f);
		player.tag = "Player";
		Blank.Box(player);
		root.SetActive(true);
		Host.Press(At(player));
		Assert.Equal("t1(Clone)", test.t2.name);
		Assert.Contains("working", log.ToString());
		Host.Move(new Vector3(500f, 150f));
		var pointer = World(Input.mousePosition);
		Assert.Equal(new Vector3(pointer.x, pointer.y, 0f), test.t2.transform.position);
		Host.Release();
	}
}
