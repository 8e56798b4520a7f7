/*
 * Tests Level 3's restaurant flow. The constructor builds the level with four side buttons, three
 * plates, the mud and two orders. It also builds the pizza, salad and ice-cream panels with their
 * strips and bowls, hides them, and runs the level for 25 seconds. The helpers chain in order,
 * because each step opens only after the one before it: Clean scrubs the mud, BakePizza bakes and
 * plates the pizza, MakeSalad fills the bowl, and ServeIceCream scoops a flavour. Each test runs
 * the chain up to its own step, and the last test serves the plates to both orders.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Level 3 on a canvas of 100 units a world unit, as its local positions are written.</summary>
public class RestaurantTests : SceneTest
{
	/// <summary>
	/// The constructor builds the level and its three panels fresh for each test.
	/// </summary>
	readonly Level3 level;
	readonly PizzaPanel pizza;
	readonly Veg salad;
	readonly IceCream icecream;

	public RestaurantTests()
	{
		Scenes.Persistent();
		level = Level<Level3>(6, 0.01f);
		var sides = Blank.Hidden(Blank.Objs("side", 4, canvas));
		for (int i = 0; i < 4; i++)
		{
			// Side i sits at y 300 - 120i, so side 3 is at -60.
			sides[i].transform.localPosition = new Vector3(-700f, 300f - 120f * i, 0f);
			Blank.Box(sides[i], 100f, 100f);
		}
		level.sideobjs = sides;
		level.sidepos = new Vector3[4];
		// The tests later expect plate 0 back at local x -221.8 after a refused serve.
		level.plates = Blank.Hidden(Blank.Obj("plate0", canvas, -221.8f, 85f), Blank.Obj("plate1", canvas, -12.8f, 34.4f), Blank.Obj("plate2", canvas, 216.8f, 85.1f));
		foreach (var plate in level.plates)
			Blank.Box(plate, 100f, 100f);
		level.mud = Blank.Obj("mud", canvas, 0f, 0f, 10f).GetComponent<Image>();
		Blank.Box(level.mud.gameObject, 400f, 300f);
		level.bbig = Blank.Hidden(Blank.Obj("big", canvas, 300f, -150f, 10f))[0];
		level.gbig = Blank.Hidden(Blank.Obj("big", canvas, -300f, -150f, 10f))[0];
		Blank.Box(level.bbig, 150f, 150f);
		Blank.Box(level.gbig, 150f, 150f);
		Blank.Kids(level.bsmall, 1).SetActive(false);
		Blank.Kids(level.gsmall, 1).SetActive(false);
		Blank.Kids(level.girltext, 6).SetActive(false);
		Blank.Kids(level.boytext, 6).SetActive(false);
		Blank.Kids(level.helpimg, 1).transform.GetChild(0).gameObject.AddComponent<Text>();
		Blank.Hidden(level.scrub, level.love, level.done, level.completeeffect, level.helparrow2, level.helparrow3, level.helparrow4);

		pizza = Panel<PizzaPanel>("Pizzapanel", 4);
		pizza.mainobj = level.gameObject;
		// Each panel's downobjs go on a strip at y -250, and the strip's object becomes downstrip.
		Row(pizza.downobjs, Blank.Obj("pizzastrip", pizza.transform, 0f, -250f), 100f);
		pizza.downstrip = pizza.downobjs[0].transform.parent.gameObject;
		pizza.pizzamain = Blank.Obj("pizzamain", pizza.transform, 0f, -45f);
		Blank.Box(pizza.pizzamain, 80f, 80f);
		pizza.ovenobj = Blank.Obj("oven", pizza.transform, 300f, 250f);
		Blank.Box(pizza.ovenobj, 150f, 150f);
		pizza.pizzainoven.transform.localPosition = new Vector3(300f, 250f);
		Blank.Hidden(pizza.pizzaelements);

		salad = Panel<Veg>("Vegpanel", 5);
		salad.mainobj = level.gameObject;
		Row(salad.downobjs, Blank.Obj("vegstrip", salad.transform, 0f, -250f), 100f);
		salad.downstrip = salad.downobjs[0].transform.parent.gameObject;
		salad.bowlmain = Bowl("bowl1", salad.transform);
		// The salad pieces become children of the bowl.
		foreach (var piece in Blank.Hidden(salad.vegelements))
			piece.transform.parent = salad.bowlmain.transform;
		salad.bowlmain.AddComponent<Button>();
		salad.vegsprites = new[] { Blank.Sprite("salad", 120f, 90f) };

		icecream = Panel<IceCream>("Icecreampanel", 4);
		icecream.mainobj = level.gameObject;
		Row(icecream.downobjs, Blank.Obj("icecreamstrip", icecream.transform, 0f, -250f), 100f);
		icecream.downstrip = icecream.downobjs[0].transform.parent.gameObject;
		icecream.bowlmain = Bowl("bowl", icecream.transform);
		Blank.Hidden(icecream.icecreamelements);

		level.Pizzapanel = pizza.gameObject;
		level.Vegpanel = salad.gameObject;
		level.Icecreampanel = icecream.gameObject;
		Blank.Hidden(level.Pizzapanel, level.Vegpanel, level.Icecreampanel);
		SwitchOn(level);
		Host.Run(25f);
	}

	static GameObject Bowl(string name, Transform panel)
	{
		var bowl = Blank.Obj(name, panel, 0f, -150f);
		Blank.Box(bowl, 40f, 40f);
		return bowl;
	}

	// A plate is taken by its rim, beside the bowl that it may carry.
	static void Serve(GameObject plate, GameObject order)
	{
		Host.Press(At(plate) + new Vector3(25f, 0f));
		Host.Move(At(order));
		Host.Release();
	}

	/// <summary>
	/// A move to the same point does not scrub, as the first test shows, so the pointer alternates
	/// between 40 and 80 units right of the mud. The loop stops early once alpha reaches 0.
	/// </summary>
	void Scrub(int moves)
	{
		for (int i = 0; i < moves && level.mud.color.a > 0f; i++)
			Host.Move(At(level.mud.gameObject) + new Vector3((i % 2 + 1) * 40f, 0f));
	}

	/// <summary>
	/// Opens a side panel and runs 7 seconds before the panel is used.
	/// </summary>
	void Open(string side)
	{
		level.SideActions(side);
		Host.Run(7f);
	}

	/// <summary>
	/// Each scrub move removes 0.01 alpha, so starting from 0.03 the mud clears within three moves.
	/// The press on side 0 is what turns scrubbing on.
	/// </summary>
	void Clean()
	{
		level.mud.color = new Color(1f, 1f, 1f, 0.03f);
		Host.Press(At(level.sideobjs[0]));
		Scrub(10);
		Host.Release();
	}

	/// <summary>
	/// Tops the pizza with item 0, starts the oven, waits out the bake and taps the pizza, which is
	/// on plate 1 a second later.
	/// </summary>
	void BakePizza()
	{
		Clean();
		Open("Pizza");
		Drag(pizza.downobjs[0], pizza.pizzamain);
		Host.Press(At(pizza.ovenobj));
		Host.Release();
		Host.Run(9f);
		Host.Press(At(pizza.pizzamain));
		Host.Release();
		Host.Run(1f);
	}

	void MakeSalad()
	{
		BakePizza();
		Open("Veg");
		foreach (var veg in salad.downobjs)
			Drag(veg, salad.bowlmain);
		salad.VegClicked();
		Host.Run(1f);
	}

	void ServeIceCream()
	{
		MakeSalad();
		Open("IceCream");
		Drag(icecream.downobjs[0], icecream.bowlmain);
		icecream.IceCreamClicked();
		Host.Run(2.5f);
	}

	[Fact]
	public void ScrubbingTheMudClearsItAndOpensThePizzaStep()
	{
		// Before the mud is scrubbed, Pizza does not open its panel.
		level.SideActions("Pizza");
		Assert.False(level.Pizzapanel.activeSelf);
		Host.Press(At(level.sideobjs[0]));
		Assert.True(level.scrub.activeSelf);
		// The first move onto the mud removes 0.01 alpha. A second move at the same point removes
		// nothing. Three alternating moves then bring alpha to 0.96.
		Host.Move(At(level.mud.gameObject));
		Assert.Equal(0.99f, level.mud.color.a, 4);
		Host.Move(At(level.mud.gameObject));
		Assert.Equal(0.99f, level.mud.color.a, 4);
		Scrub(3);
		Assert.Equal(0.96f, level.mud.color.a, 4);
		// From 0.02, scrubbing ends at alpha 0 or below and shows completeeffect. helparrow2
		// appears later, and Pizza then opens the panel.
		level.mud.color = new Color(1f, 1f, 1f, 0.02f);
		Scrub(5);
		Assert.True(level.mud.color.a <= 0f);
		Assert.True(level.completeeffect.activeSelf);
		Host.Release();
		Host.Run(10f);
		Assert.True(level.helparrow2.activeSelf);
		level.SideActions("Pizza");
		Assert.True(level.Pizzapanel.activeSelf);
	}

	[Fact]
	public void PizzaIsToppedBakedAndPlated()
	{
		Clean();
		Open("Pizza");
		// The timer starts at 00:05 and only item 0 is open. Pressing item 1 opens it and saves
		// Pizza1 as 1.
		Assert.Equal("00:05", pizza.timertext.text);
		Assert.Equal(new[] { false, true, true, true }, pizza.downobjs.Select(Locked));
		Host.Press(At(pizza.downobjs[1]));
		Host.Release();
		Assert.Equal(1, PlayerPrefs.GetInt("Pizza1"));
		Assert.False(Locked(pizza.downobjs[1]));

		// A drop away from pizzamain leaves topping 0 hidden. Dropped on pizzamain, the topping
		// shows at local y 5.
		Host.Press(At(pizza.downobjs[0]));
		Host.Move(At(pizza.ovenobj) + new Vector3(0f, 200f));
		Host.Release();
		Assert.False(pizza.pizzaelements[0].activeSelf);
		Drag(pizza.downobjs[0], pizza.pizzamain);
		Assert.True(pizza.pizzaelements[0].activeSelf);
		Assert.Equal(5f, pizza.pizzaelements[0].transform.localPosition.y, 3);
		Host.Press(At(pizza.downobjs[2]));
		Host.Release();

		// After the oven is pressed, ovenglass frame 3 shows at 0.45 seconds and frame 0 at 1.85
		// seconds. The timer reads 00:00 at 7.85 seconds, and the pizza is back at y -45 by 9.35
		// seconds.
		Host.Press(At(pizza.ovenobj));
		Host.Release();
		Host.Run(0.45f);
		Assert.Same(pizza.ovenglass[3], pizza.ovenobj.GetComponent<Image>().sprite);
		Host.Run(1.4f);
		Assert.Same(pizza.ovenglass[0], pizza.ovenobj.GetComponent<Image>().sprite);
		Host.Run(6f);
		Assert.Equal("00:00", pizza.timertext.text);
		Host.Run(1.5f);
		Assert.Equal(-45f, pizza.pizzamain.transform.localPosition.y, 3);
		// Tapping the baked pizza sets pizzasprites[0] and hides the toppings. A second later the
		// pizza is on plate 1 and the panel is closed, and helparrow3 shows 6 seconds after that.
		Host.Press(At(pizza.pizzamain));
		Host.Release();
		Assert.Same(pizza.pizzasprites[0], pizza.pizzamain.GetComponent<Image>().sprite);
		Assert.False(pizza.pizzaelements[0].activeSelf);
		Host.Run(1f);
		Assert.Same(level.plates[1].transform, pizza.pizzamain.transform.parent);
		Assert.False(level.Pizzapanel.activeSelf);
		Host.Run(6f);
		Assert.True(level.helparrow3.activeSelf);
	}

	[Fact]
	public void SaladTakesAllFiveVegetablesBeforeItIsPlated()
	{
		BakePizza();
		Open("Veg");
		// With only four vegetables, VegClicked leaves the bowl in the panel. After the fifth, it
		// sets vegsprites[0] and moves the bowl onto plate 0.
		for (int i = 0; i < 4; i++)
		{
			Drag(salad.downobjs[i], salad.bowlmain);
			Assert.True(salad.vegelements[i].activeSelf);
		}
		salad.VegClicked();
		Host.Run(1f);
		Assert.Same(salad.transform, salad.bowlmain.transform.parent);
		Drag(salad.downobjs[4], salad.bowlmain);
		salad.VegClicked();
		Assert.Same(salad.vegsprites[0], salad.bowlmain.GetComponent<Image>().sprite);
		Host.Run(1f);
		Assert.Same(level.plates[0].transform, salad.bowlmain.transform.parent);
		Assert.False(level.Vegpanel.activeSelf);
		Host.Run(2f);
		Assert.True(level.helparrow4.activeSelf);
	}

	[Fact]
	public void IceCreamIsScoopedAndServedOnTheThirdPlate()
	{
		MakeSalad();
		Open("IceCream");
		// Flavour 2 starts closed, opens on a press, and once dropped shows its element and
		// icecreamhelp. A later press on item 0 and a double IceCreamClicked keep flavour 2's
		// sprite.
		Assert.Equal(new[] { false, true, true, true }, icecream.downobjs.Select(Locked));
		Host.Press(At(icecream.downobjs[2]));
		Host.Release();
		Assert.False(Locked(icecream.downobjs[2]));
		Drag(icecream.downobjs[2], icecream.bowlmain);
		Assert.True(icecream.icecreamelements[2].activeSelf);
		Assert.True(icecream.icecreamhelp.activeSelf);
		Host.Press(At(icecream.downobjs[0]));
		Host.Release();
		// Renaming completeeffect1 lets its spawned clone be found by name. Renaming the clone
		// that is found and then finding no other shows that only one clone was made.
		level.completeeffect1.name = "icecreameffect";
		icecream.IceCreamClicked();
		icecream.IceCreamClicked();
		Assert.Same(icecream.icecreamsprites[2], icecream.bowlmain.GetComponent<Image>().sprite);
		Host.Run(2.5f);
		GameObject.Find("icecreameffect(Clone)").name = "served";
		Assert.Null(GameObject.Find("icecreameffect(Clone)"));
		Assert.Same(level.plates[2].transform, icecream.bowlmain.transform.parent);
		// The panel is destroyed, num is 0, and bsmall and bbig show.
		Assert.False(icecream);
		Assert.Equal(0, level.num);
		Assert.True(level.bsmall.activeSelf && level.bbig.activeSelf);
	}

	[Fact]
	public void PlatesAreServedToEachOrderInTurn()
	{
		ServeIceCream();
		// bbig refuses plate 0, which returns to -221.8. bbig then takes plate 1, which is
		// destroyed within 3 seconds as num counts 1.
		Serve(level.plates[0], level.bbig);
		Host.Run(0.25f);
		Assert.Equal(-221.8f, level.plates[0].transform.localPosition.x, 3);
		Serve(level.plates[1], level.bbig);
		Assert.Same(level.bbig.transform, level.plates[1].transform.parent);
		Host.Run(3f);
		Assert.Equal(1, level.num);
		Assert.False(level.plates[1]);
		// gbig takes plate 0 and num becomes 2. Plate 2 goes to bbig for num 3 and then to gbig,
		// after which love and then done show.
		Serve(level.plates[0], level.gbig);
		Assert.Same(level.gbig.transform, level.plates[0].transform.parent);
		Host.Run(3f);
		Assert.Equal(2, level.num);
		Serve(level.plates[2], level.bbig);
		Host.Run(11f);
		Assert.Equal(3, level.num);
		Serve(level.plates[2], level.gbig);
		Assert.Same(level.gbig.transform, level.plates[2].transform.parent);
		Host.Run(1f);
		Assert.True(level.love.activeSelf);
		Host.Run(1f);
		Assert.True(level.done.activeSelf);
		Done(level.LevelActions);
	}
}
