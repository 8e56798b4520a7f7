/*
 * Runs a cooking-and-serving level with one MonoBehaviour: an intro dialogue coroutine, a
 * per-frame drag handler in Update, and a chain of coroutines where each one unlocks the next
 * step. Progress lives in the shared flags cleaning, pizzacreated and vegcompleted and in the
 * stage counter num, and both the drag code and SideActions check these. The player first scrubs
 * the mud away, then opens the pizza panel, then the veg panel, then the ice cream panel, and
 * finally drags plates onto the orders. PizzaCompleted, VegCompleted and IceCreamCompleted are the
 * public entry points that set the flags and start the follow-up coroutines. Every sound plays
 * through the single AudioSource on this object, so each new clip cuts off the one before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level3 : MonoBehaviour
{
	public GameObject helpimg;
	public GameObject girltext;
	public GameObject boytext;
	public AudioClip taskcompletesound;
	public AudioClip imaginationsound;
	public AudioClip itemmovedsound;
	public AudioClip buttonsound;
	public AudioClip cleaningsound;
	public AudioClip shinesound;
	public GameObject finaleffect;
	public GameObject love;
	public GameObject t1;
	public GameObject firsttext;
	public GameObject help1;
	public GameObject helparrow1;
	public GameObject helparrow2;
	public GameObject helparrow3;
	public GameObject helparrow4;
	public GameObject dusteffect;
	public GameObject completeeffect;
	public GameObject completeeffect1;
	public Image mud;
	public Color mudcolor;
	public GameObject boy;
	public GameObject girl;
	/// <summary>
	/// Side buttons that slide in and out together. Element 0 is also the click target that picks
	/// up the scrub, and the scrub flies back to element 0's local position when released or when
	/// cleaning ends.
	/// </summary>
	public GameObject[] sideobjs;
	/// <summary>
	/// Draggable plates. Each index is accepted by a particular num stage in Update, and on release
	/// each one snaps back to its own fixed local spot.
	/// </summary>
	public GameObject[] plates;
	/// <summary>
	/// Filled in Start with each side button's starting position, using the same index as sideobjs,
	/// so it needs at least as many entries. Later coroutines slide the buttons back to these y
	/// values.
	/// </summary>
	public Vector3[] sidepos;
	public GameObject Pizzapanel;
	public GameObject Icecreampanel;
	public GameObject Vegpanel;
	/// <summary>
	/// Set once the mud alpha reaches zero. It ends all further scrubbing, and the Pizza button
	/// stays locked until it is set.
	/// </summary>
	bool cleaning = false;

	public GameObject bsmall;
	public GameObject bbig;
	public GameObject gsmall;
	public GameObject gbig;
	public Sprite bpizza;
	public Sprite bicecream;
	public Sprite bveg;
	public GameObject done;
	public GameObject home;
	public GameObject pause;
	public GameObject pausepage;
	/// <summary>
	/// Points to the most recently awakened Level3; each Awake overwrites it.
	/// </summary>
	public static Level3 instance;
	/// <summary>
	/// Mouse x at the last frame the scrub was over the mud. diff measures how far the pointer has
	/// moved since then.
	/// </summary>
	public float xpos;
	public float diff;
	/// <summary>
	/// Order stage. 0 accepts plates[1], 1 accepts plates[0], and 2 and 3 accept plates[2], each
	/// only when dropped on a collider named big.
	/// </summary>
	public int num;
	/// <summary>
	/// The object currently following the pointer, either the scrub or a plate. It is null when
	/// nothing is held.
	/// </summary>
	public GameObject createdobject;
	public GameObject scrub;
	bool pizzacreated = false;
	bool icecreamcreated = false;
	bool vegcompleted = false;
	public GameObject[] lovepoints;
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Runs as a coroutine, so every WaitForSeconds pauses only the intro while Update keeps
	/// running. The dialogue shows girltext and boytext children 0, 1 and 2 alternately for three
	/// seconds each, which is about 18 seconds before the controls appear.
	/// </summary>
	IEnumerator Start()
	{
		// The ad call is skipped when the config singleton is not set.
		if (GirlGameConfigs.mee)
			GirlGameConfigs.mee.showRotationAds(3, AdsPageType.ingame, false);

		mudcolor = mud.GetComponent<Image>().color;
		boy.SetActive(false);
		girl.SetActive(false);
		firsttext.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		boy.SetActive(true);
		girl.SetActive(true);
		iTween.MoveFrom(boy, iTween.Hash("x", -2));
		iTween.MoveFrom(girl, iTween.Hash("x", 2));
		yield return new WaitForSeconds(0.5f);
		girltext.SetActive(true);
		girltext.transform.GetChild(0).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		girltext.transform.GetChild(0).transform.gameObject.SetActive(false);

		boytext.SetActive(true);
		boytext.transform.GetChild(0).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(boytext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		boytext.SetActive(false);
		boytext.transform.GetChild(0).transform.gameObject.SetActive(false);

		girltext.SetActive(true);
		girltext.transform.GetChild(1).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		girltext.transform.GetChild(1).transform.gameObject.SetActive(false);

		boytext.SetActive(true);
		boytext.transform.GetChild(1).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(boytext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		boytext.SetActive(false);
		boytext.transform.GetChild(1).transform.gameObject.SetActive(false);

		girltext.SetActive(true);
		girltext.transform.GetChild(2).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		girltext.transform.GetChild(2).transform.gameObject.SetActive(false);

		boytext.SetActive(true);
		boytext.transform.GetChild(2).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(boytext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		boytext.SetActive(false);
		boytext.transform.GetChild(2).transform.gameObject.SetActive(false);

		pause.gameObject.SetActive(true);
		home.gameObject.SetActive(true);
		iTween.MoveFrom(pause, iTween.Hash("y", 20));
		iTween.MoveFrom(home, iTween.Hash("y", 20));
		yield return new WaitForSeconds(1.0f);
		helpimg.SetActive(true);
		helpimg.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Let's Clean the table";
		iTween.ScaleFrom(helpimg, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		helpimg.SetActive(false);
		// Drops the side buttons in from y 20, last index first and 0.1 s apart. Each button's
		// scene position is stored into sidepos before it moves, so later coroutines can bring it
		// back to the same height.
		for (int i = sideobjs.Length - 1; i >= 0; i--)
		{
			sidepos[i] = sideobjs[i].transform.position;
			yield return new WaitForSeconds(0.1f);
			sideobjs[i].SetActive(true);
			iTween.MoveFrom(sideobjs[i], iTween.Hash("y", 20, "easeType", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(1.0f);

		helparrow1.gameObject.SetActive(true);
		// MoveFrom starts the arrow 0.1 right and 0.1 down from where it is placed. With pingPong
		// it then bobs diagonally between the two points every 0.8 s, until it is deactivated.
		iTween.MoveFrom(helparrow1.gameObject, iTween.Hash("x", helparrow1.transform.position.x + 0.1f, "y", helparrow1.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}

	// Update is called once per frame
	void Update()
	{
		// Polls the mouse every frame. Down picks an object, held drags it and checks what lies
		// beneath it, and up releases it.
		Ray ray;
		RaycastHit hit;
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit, 1000))
			{
				// Until cleaning finishes, clicking sideobjs[0] picks up the scrub at full scale
				// and records the starting mouse x. It also hides help1 and the first arrow.
				if (!cleaning)
				{
					if (hit.collider.gameObject == sideobjs[0])
					{
						GetComponent<AudioSource>().clip = buttonsound;
						GetComponent<AudioSource>().Play();
						scrub.gameObject.SetActive(true);
						scrub.transform.localScale = Vector3.one;
						createdobject = scrub;
						xpos = Input.mousePosition.x;
						help1.gameObject.SetActive(false);
						helparrow1.gameObject.SetActive(false);
					}
				}
				// Plates can only be picked after the veg step. If several plates were hit, the
				// last matching index wins.
				if (vegcompleted)
				{
					for (int i = 0; i < plates.Length; i++)
					{
						if (hit.collider.gameObject == plates[i])
						{
							createdobject = plates[i];
							print(createdobject);
						}
					}
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			RaycastHit hit1;
			if (vegcompleted)
			{
				if (createdobject != null)
				{
					// The 1000-long forward direction is taken from the held object's own
					// rotation. It is used to raycast from the object and find the target under
					// it.
					Vector3 forward = createdobject.transform.TransformDirection(Vector3.forward * 1000);
					// Converts the mouse to a world point, then forces local z to 0 so the plate
					// stays in its parent's plane.
					createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
					createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, 0);

					if (Physics.Raycast(createdobject.transform.position, forward, out hit1, 1000))
					{
						if (hit1.collider.gameObject.name == "big")
						{
							// Each branch pairs one plate with the stage that wants it. A match
							// turns off the plate's collider so it cannot be picked again, scales
							// it, parents it to the hit collider at local 0,0, and starts the next
							// order. For example, after BoyOrder sets num to 0, only plates[1] is
							// accepted, and that starts GirlOrder.
							if (createdobject == plates[0] && num == 1)
							{
								createdobject.GetComponent<BoxCollider>().enabled = false;
								print("ok0");
								iTween.ScaleTo(plates[0].gameObject, iTween.Hash("x", 0.5, "time", 0.01f));
								iTween.MoveTo(plates[0], iTween.Hash("x", 0, "y", 0, "time", 0.01f, "islocal", true));
								createdobject.transform.parent = hit1.collider.gameObject.transform;
								createdobject = null;
								GetComponent<AudioSource>().clip = shinesound;
								GetComponent<AudioSource>().Play();
								StartCoroutine("BoyOrder1");
								return;

							}
							else if (createdobject == plates[1] && num == 0)
							{
								createdobject.GetComponent<BoxCollider>().enabled = false;
								print("ok1");
								iTween.ScaleTo(plates[1].gameObject, iTween.Hash("x", 0.65f, "y", 0.65f, "time", 0.01f));
								iTween.MoveTo(plates[1], iTween.Hash("x", 0, "y", 0, "time", 0.01f, "islocal", true));
								createdobject.transform.parent = hit1.collider.gameObject.transform;
								createdobject = null;
								GetComponent<AudioSource>().clip = shinesound;
								GetComponent<AudioSource>().Play();
								StartCoroutine("GirlOrder");

								return;
							}
							else if (createdobject == plates[2] && num == 2)
							{
								createdobject.GetComponent<BoxCollider>().enabled = false;
								print("ok2");
								iTween.ScaleTo(plates[2].gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.01f));
								iTween.MoveTo(plates[2], iTween.Hash("x", 0, "y", 0, "time", 0.01f, "islocal", true));
								createdobject.transform.parent = hit1.collider.gameObject.transform;
								createdobject = null;
								GetComponent<AudioSource>().clip = shinesound;
								GetComponent<AudioSource>().Play();
								StartCoroutine("ShowGirlorder2");
								return;

							}
							else if (createdobject == plates[2] && num == 3)
							{
								print("ok3");
								iTween.ScaleTo(plates[2].gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.01f));
								iTween.MoveTo(plates[2], iTween.Hash("x", 0, "y", 0, "time", 0.01f, "islocal", true));
								createdobject.transform.parent = hit1.collider.gameObject.transform;
								createdobject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, -90);
								plates[2].GetComponent<BoxCollider>().enabled = false;
								createdobject = null;
								GetComponent<AudioSource>().clip = shinesound;
								GetComponent<AudioSource>().Play();
								StartCoroutine("ShowHeart");
							}
						}
					}
				}
			}
			// Scrub dragging. This block only runs until the mud is cleared.
			if (!cleaning)
			{

				if (createdobject != null)
				{
					// diff is computed before xpos is refreshed, so it holds the horizontal
					// movement since the last frame spent over the mud.
					diff = xpos - Input.mousePosition.x;
					createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
					createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, 0);
					if (mud.GetComponent<Image>().color.a > 0)
					{
						createdobject.gameObject.transform.localScale = Vector3.one;
					}
					print(createdobject.gameObject.transform.localPosition);
					Vector3 forward = createdobject.transform.TransformDirection(Vector3.forward * 1000);
					if (Physics.Raycast(createdobject.transform.position, forward, out hit1, 1000))
					{
						if (hit1.collider.gameObject.name == "mud")
						{
							xpos = Input.mousePosition.x;
							// Every frame over the mud with more than 0.1 pixels of horizontal
							// movement removes 0.01 alpha. Starting from alpha 1, that takes 100
							// such frames. Holding still or moving only vertically does not clean.
							if (diff > 0.1f || diff < -0.1f)
							{
								// The clip is only swapped when it differs, so the cleaning sound
								// is not restarted every frame.
								if (GetComponent<AudioSource>().clip != cleaningsound)
								{
									GetComponent<AudioSource>().clip = cleaningsound;
									GetComponent<AudioSource>().Play();
								}
								t1.gameObject.SetActive(true);
								t1.transform.localPosition = new Vector3(createdobject.transform.position.x, createdobject.transform.position.y, 0);
								mud.GetComponent<Image>().color -= new Color(0, 0, 0, 0.01f);
								// When the mud is gone, the scrub flies home and shrinks away
								// after 0.8 s, the dust and trail effects are hidden, cleaning is
								// latched, and the pizza step begins.
								if (mud.GetComponent<Image>().color.a <= 0)
								{
									GetComponent<AudioSource>().clip = shinesound;
									GetComponent<AudioSource>().Play();
									iTween.MoveTo(scrub, iTween.Hash("x", sideobjs[0].transform.localPosition.x, "y", sideobjs[0].transform.localPosition.y, "islocal", true));
									iTween.ScaleTo(scrub, iTween.Hash("x", 0, "y", 0, "islocal", true, "delay", 0.8f, "time", 0.2f));
									createdobject = null;
									dusteffect.gameObject.SetActive(false);
									cleaning = true;
									t1.gameObject.SetActive(false);
									completeeffect.SetActive(true);
									StartCoroutine("ShowPizzaArrow");
									print("ok fine");
								}
							}
						}
					}
				}
			}
		}
		// On release, a held plate slides back to its fixed home spot. A plate that was just
		// placed is unaffected because its branch already cleared createdobject.
		if (Input.GetMouseButtonUp(0))
		{
			if (createdobject != null)
			{
				if (createdobject == plates[0])
				{
					print("r1");
					iTween.MoveTo(plates[0], iTween.Hash("x", -221.8f, "y", 85, "time", 0.2, "islocal", true));
				}
				if (createdobject == plates[1])
				{
					print("r2");
					iTween.MoveTo(plates[1], iTween.Hash("x", -12.8f, "y", 34.4f, "time", 0.2, "islocal", true));
				}
				if (createdobject == plates[2])
				{
					print("r3");
					iTween.MoveTo(plates[2], iTween.Hash("x", 216.8f, "y", 85.1f, "time", 0.2, "islocal", true));
				}
				// At stage 3, any release while holding an object puts plates[2] under bbig at its
				// centre. Check3 then moves it back under girl 0.1 s later.
				if (num == 3)
				{
					print("r1");
					plates[2].transform.parent = bbig.gameObject.transform;
					iTween.ScaleTo(plates[2].gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.01f));
					iTween.MoveTo(plates[2], iTween.Hash("x", 0, "y", 0, "time", 0.01f, "islocal", true));
					Invoke("Check3", 0.1f);
				}

				// The scrub returns to sideobjs[0] and scales to zero after 0.8 s. The next pickup
				// resets its scale to one.
				if (createdobject == scrub)
				{
					print("rrrrr");
					iTween.MoveTo(scrub, iTween.Hash("x", sideobjs[0].transform.localPosition.x, "y", sideobjs[0].transform.localPosition.y, "islocal", true));
					iTween.ScaleTo(scrub, iTween.Hash("x", 0, "y", 0, "islocal", true, "delay", 0.8f, "time", 0.2f));
				}
				createdobject = null;
			}

		}
	}
	/// <summary>
	/// Runs through Invoke after a stage 3 release and puts plates[2] back under the girl.
	/// </summary>
	void Check3()
	{
		plates[2].transform.parent = girl.gameObject.transform;
	}
	/// <summary>
	/// Starts after cleaning. It hides the side buttons, shows girltext child 3 and the oven hint,
	/// brings the buttons back to their stored heights, and points helparrow2 at the pizza step.
	/// </summary>
	IEnumerator ShowPizzaArrow()
	{
		yield return new WaitForSeconds(1.0f);
		for (int i = 0; i < sideobjs.Length; i++)
		{
			iTween.MoveTo(sideobjs[i], iTween.Hash("y", 20, "easeType", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.5f);
		girltext.SetActive(true);
		girltext.transform.GetChild(2).transform.gameObject.SetActive(false);
		girltext.transform.GetChild(3).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		girltext.transform.GetChild(3).transform.gameObject.SetActive(false);

		helpimg.SetActive(true);
		helpimg.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Let's switch on the oven";
		iTween.ScaleFrom(helpimg, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		helpimg.SetActive(false);
		// Returns the side buttons in reverse order, moving only y, to the heights recorded in
		// Start.
		for (int i = sideobjs.Length - 1; i >= 0; i--)
		{
			yield return new WaitForSeconds(0.1f);
			sideobjs[i].SetActive(true);
			iTween.MoveTo(sideobjs[i], iTween.Hash("y", sidepos[i].y, "easeType", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(1.5f);
		helparrow2.SetActive(true);
		iTween.MoveFrom(helparrow2.gameObject, iTween.Hash("x", helparrow2.transform.position.x + 0.1f, "y", helparrow2.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
	/// <summary>
	/// Handles side button presses by name. Each name is gated on the progress flags, so a press
	/// out of order does nothing. Pizza needs cleaning and no pizza yet, Veg needs the pizza and no
	/// veg yet, and IceCream needs the veg. IceCream has no completion check of its own.
	/// </summary>
	public void SideActions(string name1)
	{
		if (name1 == "Pizza")
		{
			if (cleaning)
			{
				if (!pizzacreated)
				{
					GetComponent<AudioSource>().clip = buttonsound;
					GetComponent<AudioSource>().Play();
					// The plates appear here, at the pizza step, but Update only lets them be
					// dragged after vegcompleted is set.
					StartCoroutine("ShowDownPlates");
					SideMoveup();
					helparrow2.SetActive(false);
					Pizzapanel.gameObject.SetActive(true);
					Pizzapanel.gameObject.GetComponent<PizzaPanel>().MoveToCenter();
				}
			}
		}
		if (name1 == "IceCream")
		{
			print("icecream" + pizzacreated);

			if (vegcompleted)
			{
				GetComponent<AudioSource>().clip = buttonsound;
				GetComponent<AudioSource>().Play();
				SideMoveup();
				helparrow4.SetActive(false);
				Icecreampanel.gameObject.SetActive(true);
				Icecreampanel.gameObject.GetComponent<IceCream>().MoveToCenter();
			}
		}
		if (name1 == "Veg")
		{
			if (!vegcompleted)
			{
				if (pizzacreated)
				{
					GetComponent<AudioSource>().clip = buttonsound;
					GetComponent<AudioSource>().Play();
					SideMoveup();
					helparrow3.SetActive(false);
					Vegpanel.gameObject.SetActive(true);
					Vegpanel.gameObject.GetComponent<Veg>().MoveToCenter();
				}
			}
		}
	}
	/// <summary>
	/// Lifts every side button to y 20 and moves the boy to world x -5 and the girl to world x 5,
	/// leaving room for a panel.
	/// </summary>
	void SideMoveup()
	{
		for (int i = 0; i < sideobjs.Length; i++)
		{
			iTween.MoveTo(sideobjs[i], iTween.Hash("y", 20, "easeType", iTween.EaseType.linear));
		}
		iTween.MoveTo(boy, iTween.Hash("x", -5));
		iTween.MoveTo(girl, iTween.Hash("x", 5));
	}
	/// <summary>
	/// Pops the plates in one by one, 0.1 s apart, by scaling each from zero.
	/// </summary>
	IEnumerator ShowDownPlates()
	{
		for (int j = 0; j < plates.Length; j++)
		{
			yield return new WaitForSeconds(0.1f);
			plates[j].SetActive(true);
			iTween.ScaleFrom(plates[j], iTween.Hash("x", 0, "y", 0));
		}
	}
	/// <summary>
	/// Latches the pizza flag; MoveObjs then reads it to show the boy's line and the veg arrow.
	/// </summary>
	public void PizzaCompleted()
	{
		pizzacreated = true;
		StartCoroutine("MoveObjs");
	}
	/// <summary>
	/// Offsets the collider on plates[2] upward, to centre y 34.1 with size 237 by 114, before the
	/// serving orders start with BoyOrder.
	/// </summary>
	public void IceCreamCompleted()
	{
		icecreamcreated = true;
		iTween.MoveTo(boy, iTween.Hash("x", 350, "islocal", true));
		plates[2].GetComponent<BoxCollider>().center = new Vector3(0, 34.1f, 0);
		plates[2].GetComponent<BoxCollider>().size = new Vector3(237, 114, 1);
		StartCoroutine("BoyOrder");

	}
	/// <summary>
	/// Latches the veg flag, which unlocks IceCream and plate dragging. MoveObjs then shows the ice
	/// cream arrow.
	/// </summary>
	public void VegCompleted()
	{
		vegcompleted = true;
		iTween.MoveTo(boy, iTween.Hash("x", 350, "islocal", true));
		StartCoroutine("MoveObjs");
	}
	/// <summary>
	/// Sets num to 0 first, so plates[1] is the first plate accepted, and then pops in the boy's
	/// two order bubbles half a second apart.
	/// </summary>
	IEnumerator BoyOrder()
	{
		num = 0;
		yield return new WaitForSeconds(1.0f);
		bsmall.SetActive(true);

		iTween.ScaleFrom(bsmall, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		bbig.SetActive(true);
		iTween.ScaleFrom(bbig, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();

	}
	/// <summary>
	/// Runs after plates[1] is served. It destroys that plate, sets num to 1 so plates[0] is wanted
	/// next, and swaps to the girl's bubbles showing the veg sprite.
	/// </summary>
	IEnumerator GirlOrder()
	{
		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(boy, iTween.Hash("x", -5));
		iTween.MoveTo(girl, iTween.Hash("x", -248, "islocal", true));
		yield return new WaitForSeconds(1.0f);
		Destroy(plates[1]);
		num = 1;
		gsmall.SetActive(true);

		gsmall.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = bveg;
		// Sizes the image to the sprite's own rect so it shows at native pixel size, with scale
		// reset to one.
		gsmall.transform.GetChild(0).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(bveg.rect.width, bveg.rect.height);
		gsmall.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 1, 1);
		iTween.ScaleFrom(gsmall, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
		gbig.SetActive(true);
		bsmall.SetActive(false);
		bbig.SetActive(false);
		iTween.ScaleFrom(gbig, iTween.Hash("x", 0, "y", 0));

	}
	/// <summary>
	/// Runs after plates[0] is served. It sets num to 2 so plates[2] is wanted, and shows the boy's
	/// bubbles with the ice cream sprite.
	/// </summary>
	IEnumerator BoyOrder1()
	{
		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(boy, iTween.Hash("x", 350, "islocal", true));
		iTween.MoveTo(girl, iTween.Hash("x", 5));
		yield return new WaitForSeconds(1.0f);
		gsmall.SetActive(false);
		gbig.SetActive(false);

		bsmall.SetActive(true);
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
		bsmall.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = bicecream;
		bsmall.transform.GetChild(0).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(bicecream.rect.width, bicecream.rect.height);
		bsmall.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 1, 1);
		Destroy(plates[0]);
		num = 2;
		Destroy(plates[1]);
		iTween.ScaleFrom(bsmall, iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(0.5f);
		bbig.SetActive(true);
		iTween.ScaleFrom(bbig, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();

	}
	/// <summary>
	/// Plays three more dialogue lines (girl child 4, boy child 5, girl child 5), then opens stage
	/// 3, in which the girl orders ice cream.
	/// </summary>
	IEnumerator ShowGirlorder2()
	{
		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(boy, iTween.Hash("x", 200.83f, "islocal", true));
		iTween.MoveTo(girl, iTween.Hash("x", -48, "islocal", true));
		girltext.SetActive(true);
		girltext.transform.GetChild(4).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		girltext.transform.GetChild(4).transform.gameObject.SetActive(false);

		boytext.SetActive(true);
		boytext.transform.GetChild(5).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(boytext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		boytext.SetActive(false);
		boytext.transform.GetChild(5).transform.gameObject.SetActive(false);

		girltext.SetActive(true);
		girltext.transform.GetChild(5).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
		PlayImagination();
		yield return new WaitForSeconds(3.0f);
		girltext.SetActive(false);
		// num 3 accepts plates[2] again, this time for the girl's order, so its collider is back
		// on. The bbig collider is turned off so the plate is no longer caught by the boy.
		num = 3;
		plates[2].GetComponent<BoxCollider>().enabled = true;
		bbig.GetComponent<BoxCollider>().enabled = false;
		plates[2].transform.parent = girl.transform;
		gsmall.SetActive(true);

		gsmall.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = bicecream;
		gsmall.transform.GetChild(0).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(bicecream.rect.width, bicecream.rect.height);
		gsmall.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 1, 1);
		iTween.ScaleFrom(gsmall, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		gbig.SetActive(true);
		iTween.ScaleFrom(gbig, iTween.Hash("x", 0, "y", 0));
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();

	}
	/// <summary>
	/// Moves both characters to their serving spots, then shows the next hint. The two flag checks
	/// cannot both pass, because the first needs vegcompleted to be false and the second needs it
	/// to be true.
	/// </summary>
	IEnumerator MoveObjs()
	{
		boy.SetActive(true);
		girl.SetActive(true);
		iTween.MoveTo(boy, iTween.Hash("x", 200.83f, "islocal", true));
		iTween.MoveTo(girl, iTween.Hash("x", -48, "islocal", true));
		yield return new WaitForSeconds(1.0f);
		if (pizzacreated && !vegcompleted)
		{
			boytext.SetActive(true);
			boytext.transform.GetChild(4).transform.gameObject.SetActive(true);
			iTween.ScaleFrom(boytext, iTween.Hash("x", 0, "y", 0));
			PlayImagination();
			yield return new WaitForSeconds(3.0f);
			boytext.SetActive(false);
			boytext.transform.GetChild(4).transform.gameObject.SetActive(false);
			for (int i = sideobjs.Length - 1; i >= 0; i--)
			{
				yield return new WaitForSeconds(0.1f);
				sideobjs[i].SetActive(true);
				iTween.MoveTo(sideobjs[i], iTween.Hash("y", sidepos[i].y, "easeType", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(1.5f);
			helparrow3.gameObject.SetActive(true);
			iTween.MoveFrom(helparrow3.gameObject, iTween.Hash("x", helparrow3.transform.position.x + 0.1f, "y", helparrow3.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
		}
		if (vegcompleted)
		{
			for (int i = sideobjs.Length - 1; i >= 0; i--)
			{
				yield return new WaitForSeconds(0.1f);
				sideobjs[i].SetActive(true);
				iTween.MoveTo(sideobjs[i], iTween.Hash("y", sidepos[i].y, "easeType", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(0.5f);
			helparrow4.gameObject.SetActive(true);
			iTween.MoveFrom(helparrow4.gameObject, iTween.Hash("x", helparrow4.transform.position.x + 0.1f, "y", helparrow4.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// Shows the heart for one second, then reveals the done button and the final effect and plays
	/// the completion sound.
	/// </summary>
	IEnumerator ShowHeart()
	{
		yield return new WaitForSeconds(1.0f);
		love.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		love.gameObject.SetActive(false);
		done.SetActive(true);
		finaleffect.SetActive(true);
		GetComponent<AudioSource>().clip = taskcompletesound;
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Each frame it lerps from the current position toward the target by the elapsed fraction,
	/// then snaps to the target at the end. For example, with overTime 1, at 0.5 s it covers half
	/// of the remaining gap. If overTime is 0 or less, the loop never runs and the object snaps to
	/// the target at once.
	/// </summary>
	IEnumerator MoveObject(GameObject obj, Vector3 source, Vector3 target, float overTime)
	{
		float startTime = Time.time;
		while (Time.time < startTime + overTime)
		{
			obj.transform.position = Vector3.Lerp(obj.transform.position, target, (Time.time - startTime) / overTime);
			yield return null;
		}
		obj.transform.position = target;
	}
	/// <summary>
	/// Takes the pressed button from the EventSystem selection and gives it a spring bounce from
	/// 0.8 scale. Each action runs 0.5 s later through Invoke, after the button sound has started.
	/// </summary>
	public void LevelActions(string name1)
	{
		GameObject button = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
		if (name1 == "Home")
		{
			GetComponent<AudioSource>().clip = buttonsound;
			GetComponent<AudioSource>().Play();

			Invoke("Home", 0.5f);
		}
		if (name1 == "Pause")
		{
			GetComponent<AudioSource>().clip = buttonsound;
			GetComponent<AudioSource>().Play();
			Invoke("Pause", 0.5f);
		}
		if (name1 == "Done")
		{
			GetComponent<AudioSource>().clip = buttonsound;
			GetComponent<AudioSource>().Play();
			Invoke("LevelComplete", 0.5f);
		}
	}
	void Home()
	{
		SceneManager.LoadScene("Menu");
	}
	/// <summary>
	/// Activates the pause page and calls ShowPausePage on it.
	/// </summary>
	public void Pause()
	{
		pausepage.SetActive(true);
		pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
	}
	public void LevelComplete()
	{
		SceneManager.LoadScene("LevelComplete");
	}
	/// <summary>
	/// Shared by the dialogue and hint popups. It replaces whatever clip was playing.
	/// </summary>
	public void PlayImagination()
	{
		GetComponent<AudioSource>().clip = imaginationsound;
		GetComponent<AudioSource>().Play();
	}
}
