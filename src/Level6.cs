/*
 * Runs one cleaning level as a single MonoBehaviour: Awake hides the interface, Start plays timed
 * dialogue and slides in a bar of tool slots, and Update handles all pointer input. Pressing a
 * slot in sideobjs picks up a tool into createdobject, which follows the pointer and casts rays to
 * shrink flames, suck up dust or fade smoke. The tools unlock in that order through firecompleted
 * and vaccumcompleted, and dustcompleted then unlocks dragging remainingobjs onto matching
 * targets. Each finished step raises finalno, and at six CheckAllObjs opens the puzzle, after
 * which PuzzleCompleted shows the done button. All sounds share the one AudioSource on this
 * object, so each new clip replaces the last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Several calls use Invoke and StartCoroutine with method names as strings, so renaming Home,
/// Pause, LevelComplete, VaccumOff, ResetTime, ShowDone or the help coroutines breaks them with no
/// compile error.
/// </summary>
public class Level6 : MonoBehaviour
{
	public GameObject puzzlemain;

	public GameObject downstrip;

	/// <summary>
	/// Its BoxCollider starts the puzzle when pressed; CheckAllObjs enables it, and the press in
	/// Update disables it and its parent's collider so the puzzle opens once.
	/// </summary>
	public GameObject puzzleobj;

	public AudioClip fireestinguishersound;

	public AudioClip cleaningsound;

	public AudioClip vaccumsound;

	public AudioClip imaginationsound;

	public AudioClip shinesound;

	public AudioClip buttonsound;

	public AudioClip selectsound;

	public AudioClip taskcompletesound;

	/// <summary>
	/// The object being dragged, or null when nothing is held; Update sets it on press, clears it
	/// on release or when a step finishes, and every drag branch compares against it.
	/// </summary>
	public GameObject createdobject;

	public GameObject girltext;

	public GameObject boytext;

	public GameObject helparrow1;

	public GameObject helparrow2;

	public GameObject helparrow3;

	public GameObject helparrow4;

	/// <summary>
	/// Tool slots read by index: 0 gives the extinguisher, 1 the vacuum and 2 the scrub, so the
	/// array needs at least three entries in that order.
	/// </summary>
	public GameObject[] sideobjs;

	public GameObject holder;

	public GameObject fireestinguisher;

	/// <summary>
	/// The extinguisher ray must hit a flame's own collider, but the shrinking and the volume are
	/// applied to the flame's parent, which needs an AudioSource.
	/// </summary>
	public GameObject[] flames;

	public GameObject vaccumcleaner;

	/// <summary>
	/// A particle hit by the vacuum ray is counted once, since its collider is then disabled; at
	/// least 16 are needed for dustcount to reach the finishing count.
	/// </summary>
	public GameObject[] dustparticles;

	public GameObject scrub;

	/// <summary>
	/// Each element needs an Image, whose alpha the scrub lowers; two fully faded elements finish
	/// the scrub step.
	/// </summary>
	public GameObject[] smoke;

	public int smokecount;

	/// <summary>
	/// remainingobjs, mainobjs and dobjs are parallel: pressing remainingobjs[i] picks up
	/// mainobjs[i], which counts only when dropped onto dobjs[i], so the other two arrays must be
	/// at least as long.
	/// </summary>
	public GameObject[] remainingobjs;

	public GameObject[] mainobjs;

	public GameObject[] dobjs;

	public GameObject leftarrow;

	public GameObject rightarrow;

	/// <summary>
	/// Resting positions of sideobjs, filled in Start before they slide in; it must be at least as
	/// long as sideobjs, and the help coroutines use its y values to bring the slots back after
	/// MoveSideObjs lifts them.
	/// </summary>
	public Vector3[] sidepos;

	/// <summary>
	/// These flags gate the tools in order: the vacuum needs firecompleted, the scrub needs both,
	/// and dustcompleted, which the scrub step sets, unlocks remainingobjs.
	/// </summary>
	public bool firecompleted;

	public bool vaccumcompleted;

	public bool dustcompleted;

	/// <summary>
	/// Pointer x in screen pixels when something is picked up; for the scrub, xpos and ypos are
	/// refreshed each frame over smoke to measure per-frame movement.
	/// </summary>
	public float xpos;

	public float ypos;

	public float diffx;

	public float diffy;

	public int dustcount;

	/// <summary>
	/// Zero when Left or Right may move the bar; set to 0.3 on a move and cleared by ResetTime one
	/// second later, so presses during that second are ignored.
	/// </summary>
	private float time1;

	public GameObject effect;

	public GameObject done;

	public GameObject home;

	public GameObject pause;

	public GameObject pausepage;

	public GameObject finaleffect;

	/// <summary>
	/// Counts finished steps: one each for fire, vacuum and scrub, plus one per placed object, so
	/// three placed objects bring it to the six that CheckAllObjs waits for.
	/// </summary>
	public int finalno;

	/// <summary>
	/// Runs seven seconds of intro plus 0.1 per slot; tools cannot be picked until the loop below
	/// activates the slots, because inactive objects give no raycast hits.
	/// </summary>
	private IEnumerator Start()
	{
		if (GirlGameConfigs.mee)
		{
			GirlGameConfigs.mee.showRotationAds(6, AdsPageType.ingame, false);
		}
		yield return new WaitForSeconds(0.5f);
		home.SetActive(true);
		iTween.ScaleFrom(home, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5f
		}));
		yield return new WaitForSeconds(0.5f);
		pause.SetActive(true);
		iTween.ScaleFrom(pause, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5f
		}));
		girltext.SetActive(true);
		// Child 0 of each dialogue object holds the intro line; children 1 and 2 are shown by the
		// later help coroutines.
		girltext.transform.GetChild(0).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(girltext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		PlayImagination();
		yield return new WaitForSeconds(3f);
		girltext.SetActive(false);
		girltext.transform.GetChild(0).transform.gameObject.SetActive(false);
		boytext.SetActive(true);
		boytext.transform.GetChild(0).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(boytext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		PlayImagination();
		yield return new WaitForSeconds(3f);
		boytext.SetActive(false);
		boytext.transform.GetChild(0).transform.gameObject.SetActive(false);
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			// The position is stored before MoveFrom runs, so sidepos holds the resting spot
			// rather than the start point 20 units up.
			this.sidepos[i] = this.sideobjs[i].transform.position;
			yield return new WaitForSeconds(0.1f);
			this.sideobjs[i].SetActive(true);
			iTween.MoveFrom(this.sideobjs[i], iTween.Hash(new object[]
			{
				"y",
				20,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		this.helparrow1.SetActive(true);
		iTween.ScaleFrom(this.helparrow1, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5f
		}));
		// Bobs the arrow between 0.1 units below its resting y and back every 0.8 seconds until
		// the extinguisher is first picked.
		iTween.MoveFrom(this.helparrow1.gameObject, iTween.Hash(new object[]
		{
			"y",
			this.helparrow1.transform.position.y - 0.1f,
			"time",
			0.8,
			"loopType",
			iTween.LoopType.pingPong,
			"easeType",
			iTween.EaseType.linear
		}));
		this.leftarrow.SetActive(true);
		this.rightarrow.SetActive(true);
		iTween.ScaleFrom(this.leftarrow, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5f
		}));
		iTween.ScaleFrom(this.rightarrow, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5f
		}));
		yield break;
	}

	/// <summary>
	/// Hides the interface before the first frame so Start can reveal each part with a scale or
	/// slide animation.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			this.sideobjs[i].SetActive(false);
		}
		this.leftarrow.SetActive(false);
		this.rightarrow.SetActive(false);
		this.helparrow1.SetActive(false);
		this.helparrow2.SetActive(false);
		this.done.SetActive(false);
		this.home.SetActive(false);
		this.pause.SetActive(false);
	}

	private void Update()
	{
		// The ray is built every frame but cast only on the frame the button goes down, up to 1000
		// units.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out raycastHit, 1000f))
		{
			// The extinguisher slot needs no flag, so it can be picked from the start; the later
			// slots check the completion flags.
			if (raycastHit.collider.gameObject == this.sideobjs[0])
			{
				this.fireestinguisher.SetActive(true);
				this.fireestinguisher.transform.localScale = Vector3.one;
				this.createdobject = this.fireestinguisher;
				// Only x is stored here; ypos is stored just for the scrub, the only tool that
				// measures vertical movement.
				this.xpos = Input.mousePosition.x;
				this.helparrow1.gameObject.SetActive(false);
				this.PlayButtonSound();
			}
			if (raycastHit.collider.gameObject == this.sideobjs[1] && this.firecompleted)
			{
				this.vaccumcleaner.SetActive(true);
				this.vaccumcleaner.transform.localScale = Vector3.one;
				this.createdobject = this.vaccumcleaner;
				this.xpos = Input.mousePosition.x;
				this.PlayButtonSound();
			}
			if (raycastHit.collider.gameObject == this.sideobjs[2] && this.firecompleted && this.vaccumcompleted)
			{
				this.scrub.SetActive(true);
				this.scrub.transform.localScale = Vector3.one;
				this.createdobject = this.scrub;
				this.xpos = Input.mousePosition.x;
				this.ypos = Input.mousePosition.y;
				this.PlayButtonSound();
			}
			// Opens the puzzle once: this collider and its parent's are disabled, and the puzzle
			// and strip slide in from y 20 and -20.
			if (raycastHit.collider.gameObject == this.puzzleobj)
			{
				this.helparrow4.SetActive(false);
				this.puzzleobj.GetComponent<BoxCollider>().enabled = false;
				this.puzzlemain.SetActive(true);
				this.downstrip.SetActive(true);
				iTween.MoveFrom(this.puzzlemain, iTween.Hash(new object[]
				{
					"y",
					20
				}));
				iTween.MoveFrom(this.downstrip, iTween.Hash(new object[]
				{
					"y",
					-20
				}));
				this.puzzleobj.transform.parent.GetComponent<BoxCollider>().enabled = false;
				this.PlayButtonSound();
			}
			for (int i = 0; i < this.remainingobjs.Length; i++)
			{
				// Each match overwrites createdobject; with distinct colliders only one index
				// matches.
				if (raycastHit.collider.gameObject == this.remainingobjs[i] && this.dustcompleted)
				{
					this.mainobjs[i].SetActive(true);
					this.mainobjs[i].transform.localScale = Vector3.one;
					this.createdobject = this.mainobjs[i];
					this.xpos = Input.mousePosition.x;
					this.PlayButtonSound();
				}
			}
		}
		// Runs every frame the button is held, including the press frame, so a picked object
		// follows the pointer at once.
		if (Input.GetMouseButton(0) && this.createdobject != null)
		{
			this.diffx = this.xpos - Input.mousePosition.x;
			this.diffy = this.xpos - Input.mousePosition.y;
			// right and left follow the held object's own x axis, so rotating the tool changes
			// where its rays look.
			Vector3 right = this.createdobject.transform.TransformDirection(Vector3.right * 1000f);
			Vector3 left = this.createdobject.transform.TransformDirection(Vector3.right * -1000f);
			// Converts the pointer to world space with z 0, then zeroes the local z so the object
			// stays on its parent's plane.
			this.createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			this.createdobject.gameObject.transform.localPosition = new Vector3(this.createdobject.transform.localPosition.x, this.createdobject.transform.localPosition.y, 0f);
			// The extinguisher sprays only to its right; its first child is switched on whenever
			// that ray hits anything.
			if (Physics.Raycast(this.createdobject.transform.position, right, out raycastHit, 1000f) && this.createdobject == this.fireestinguisher)
			{
				this.fireestinguisher.SetActive(true);
				this.fireestinguisher.transform.localScale = Vector3.one;
				this.fireestinguisher.transform.GetChild(0).gameObject.SetActive(true);
				// Assigning and playing only when the clip differs keeps the looping sound from
				// restarting every frame; mouse-up clears the clip so the next drag starts it
				// again.
				if (base.GetComponent<AudioSource>().clip != this.fireestinguishersound)
				{
					base.GetComponent<AudioSource>().clip = this.fireestinguishersound;
					base.GetComponent<AudioSource>().Play();
				}
				base.GetComponent<AudioSource>().loop = true;
				for (int i = 0; i < this.flames.Length; i++)
				{
					if (raycastHit.collider.gameObject == this.flames[i])
					{
						// Each frame the ray hits a flame, its parent shrinks by 0.005 and its
						// volume follows the new x scale; from scale 1 that takes about 180 frames
						// of spraying to reach 0.1.
						this.flames[i].transform.parent.transform.localScale -= new Vector3(0.005f, 0.005f, 0f);
						this.flames[i].transform.parent.GetComponent<AudioSource>().volume = this.flames[i].transform.parent.transform.localScale.x;
						// Only the flame hit this frame is tested, so the step ends as soon as
						// that flame's parent is down to 0.1.
						if (this.flames[i].transform.parent.transform.localScale.x <= 0.1f)
						{
							this.sideobjs[0].GetComponent<BoxCollider>().enabled = false;
							iTween.MoveTo(this.createdobject, iTween.Hash(new object[]
							{
								"x",
								-175,
								"y",
								409,
								"islocal",
								true
							}));
							iTween.ScaleTo(this.createdobject, iTween.Hash(new object[]
							{
								"x",
								0,
								"y",
								0,
								"islocal",
								true,
								"delay",
								0.5f,
								"time",
								0.5f
							}));
							this.flames[i].transform.parent.transform.localScale = Vector3.zero;
							this.flames[i].transform.parent.GetComponent<AudioSource>().volume = 0f;
							this.TurnOffFire();
							this.PlayShineSound();
							this.MoveSideObjs();
							this.createdobject = null;
							this.finalno++;
							base.GetComponent<AudioSource>().loop = false;
							this.firecompleted = true;
							this.CheckAllObjs();
							base.StartCoroutine("ShowVaccumHelp");
							// The tool is let go, so nothing below may read createdobject this frame.
							return;
						}
					}
				}
			}
			// The left ray is cast only when the right one misses, so raycastHit holds whichever
			// hit; this branch acts only for the vacuum.
			if (Physics.Raycast(this.createdobject.transform.position, right, out raycastHit, 1000f) || Physics.Raycast(this.createdobject.transform.position, left, out raycastHit, 1000f))
			{
				if (this.createdobject == this.vaccumcleaner)
				{
					// The first child is switched on with the sound, so once per drag, since
					// mouse-up clears the clip.
					if (base.GetComponent<AudioSource>().clip != this.vaccumsound)
					{
						base.GetComponent<AudioSource>().clip = this.vaccumsound;
						base.GetComponent<AudioSource>().Play();
						base.GetComponent<AudioSource>().loop = true;
						this.vaccumcleaner.transform.GetChild(0).gameObject.SetActive(true);
					}
					for (int i = 0; i < this.dustparticles.Length; i++)
					{
						if (raycastHit.collider.gameObject == this.dustparticles[i])
						{
							// Reparenting makes the particle follow the vacuum while it moves to
							// local (0, 142) and shrinks; disabling its collider stops it being
							// counted twice.
							this.dustparticles[i].transform.parent = this.createdobject.transform;
							iTween.MoveTo(this.dustparticles[i], iTween.Hash(new object[]
							{
								"x",
								0,
								"y",
								142,
								"islocal",
								true,
								"time",
								0.5f
							}));
							iTween.ScaleTo(this.dustparticles[i], iTween.Hash(new object[]
							{
								"x",
								0,
								"y",
								0
							}));
							this.dustparticles[i].GetComponent<BoxCollider>().enabled = false;
							this.dustcount++;
							// The count of 16 is fixed and does not follow dustparticles.Length;
							// unlike the fire branch this does not return, so the rest of Update
							// runs with createdobject null.
							if (this.dustcount >= 16)
							{
								this.sideobjs[1].GetComponent<BoxCollider>().enabled = false;
								iTween.MoveTo(this.createdobject, iTween.Hash(new object[]
								{
									"x",
									this.sideobjs[1].transform.position.x,
									"y",
									this.sideobjs[1].transform.position.y
								}));
								iTween.ScaleTo(this.createdobject, iTween.Hash(new object[]
								{
									"x",
									0,
									"y",
									0,
									"islocal",
									true,
									"delay",
									0.5f,
									"time",
									0.5f
								}));
								base.Invoke("VaccumOff", 0.5f);
								this.createdobject = null;
								this.MoveSideObjs();
								this.finalno++;
								this.CheckAllObjs();
								base.GetComponent<AudioSource>().loop = false;
								this.PlayShineSound();
								this.vaccumcompleted = true;
								base.StartCoroutine("ShowTowelHelp");
							}
						}
					}
				}
			}
			// The scrub casts along its local forward axis, into the scene, instead of sideways.
			if (this.createdobject == this.scrub)
			{
				Vector3 forward = this.createdobject.transform.TransformDirection(Vector3.forward * 1000f);
				if (Physics.Raycast(this.createdobject.transform.position, forward, out raycastHit, 1000f))
				{
					for (int i = 0; i < this.smoke.Length; i++)
					{
						if (raycastHit.collider.gameObject == this.smoke[i])
						{
							// diffx and diffy measure pointer movement since the last frame over
							// smoke, or since pick-up, because xpos and ypos are refreshed right
							// after; a still pointer wears nothing off.
							this.diffx = this.xpos - Input.mousePosition.x;
							this.diffy = this.ypos - Input.mousePosition.y;
							this.xpos = Input.mousePosition.x;
							this.ypos = Input.mousePosition.y;
							if (this.diffx > 0.1f || this.diffx < -0.1f || this.diffy > 0.1f || this.diffy < -0.1f)
							{
								if (base.GetComponent<AudioSource>().clip != this.cleaningsound)
								{
									base.GetComponent<AudioSource>().clip = this.cleaningsound;
									base.GetComponent<AudioSource>().Play();
									base.GetComponent<AudioSource>().loop = true;
								}
								// Each moving frame lowers alpha by 0.01, so a fully opaque
								// element fades after about 100 frames.
								this.smoke[i].GetComponent<Image>().color -= new Color(0f, 0f, 0f, 0.01f);
								if (this.smoke[i].GetComponent<Image>().color.a <= 0f)
								{
									// Destroy takes effect at the end of the frame, so the next
									// lines can still read the element's position.
									UnityEngine.Object.Destroy(this.smoke[i]);
									this.smokecount++;
									UnityEngine.Object.Instantiate<GameObject>(this.effect, new Vector3(this.smoke[i].transform.position.x, this.smoke[i].transform.position.y, 0f), Quaternion.identity);
									this.PlayShineSound();
									// Two cleared elements end the step no matter how many smoke
									// elements exist.
									if (this.smokecount >= 2)
									{
										base.GetComponent<AudioSource>().loop = false;
										this.sideobjs[2].GetComponent<BoxCollider>().enabled = false;
										iTween.MoveTo(this.createdobject, iTween.Hash(new object[]
										{
											"x",
											this.sideobjs[2].transform.position.x,
											"y",
											this.sideobjs[2].transform.position.y
										}));
										iTween.ScaleTo(this.createdobject, iTween.Hash(new object[]
										{
											"x",
											0,
											"y",
											0,
											"islocal",
											true,
											"delay",
											0.5f,
											"time",
											0.5f
										}));
										this.createdobject.SetActive(false);
										this.MoveSideObjs();
										this.createdobject = null;
										this.finalno++;
										this.dustcompleted = true;
										this.CheckAllObjs();
										base.StartCoroutine("ShowNextHelp");
									}
								}
							}
						}
					}
				}
			}
			// A dragged object counts only when its forward ray hits the target at its own index;
			// another index's target does nothing.
			for (int i = 0; i < this.remainingobjs.Length; i++)
			{
				if (this.createdobject == this.mainobjs[i])
				{
					Vector3 forward = this.createdobject.transform.TransformDirection(Vector3.forward * 1000f);
					if (Physics.Raycast(this.createdobject.transform.position, forward, out raycastHit, 1000f) && raycastHit.collider.gameObject == this.dobjs[i])
					{
						// Disabling the source collider stops the object being picked again; it is
						// snapped onto the target, which is then destroyed.
						this.remainingobjs[i].GetComponent<BoxCollider>().enabled = false;
						this.mainobjs[i].transform.position = this.dobjs[i].transform.position;
						UnityEngine.Object.Instantiate<GameObject>(this.effect, new Vector3(this.mainobjs[i].transform.position.x, this.mainobjs[i].transform.position.y, 0f), Quaternion.identity);
						UnityEngine.Object.Destroy(this.dobjs[i]);
						this.PlayShineSound();
						this.createdobject = null;
						this.finalno++;
						this.CheckAllObjs();
						return;
					}
				}
			}
		}
		// Clearing the clip makes the next drag's clip checks see a change and play its sound from
		// the start.
		if (Input.GetMouseButtonUp(0))
		{
			base.GetComponent<AudioSource>().clip = null;
			base.GetComponent<AudioSource>().loop = false;
			// A step that finished during this drag has already set createdobject to null, so the
			// finished tool is not sent back.
			if (this.createdobject != null)
			{
				// An unfinished tool flies back to its slot and shrinks to zero; its slot collider
				// is still on, so it can be picked again.
				if (this.createdobject == this.fireestinguisher)
				{
					iTween.MoveTo(this.fireestinguisher, iTween.Hash(new object[]
					{
						"x",
						this.sideobjs[0].transform.position.x,
						"y",
						this.sideobjs[0].transform.position.y,
						"time",
						0.2f
					}));
					iTween.ScaleTo(this.fireestinguisher, iTween.Hash(new object[]
					{
						"x",
						0,
						"y",
						0,
						"islocal",
						true,
						"delay",
						0.1f,
						"time",
						0.1f
					}));
					this.fireestinguisher.transform.GetChild(0).gameObject.SetActive(false);
				}
				if (this.createdobject == this.vaccumcleaner)
				{
					iTween.MoveTo(this.vaccumcleaner, iTween.Hash(new object[]
					{
						"x",
						this.sideobjs[1].transform.position.x,
						"y",
						this.sideobjs[1].transform.position.y
					}));
					iTween.ScaleTo(this.vaccumcleaner, iTween.Hash(new object[]
					{
						"x",
						0,
						"y",
						0,
						"islocal",
						true,
						"delay",
						0.1f,
						"time",
						0.1f
					}));
					this.vaccumcleaner.transform.GetChild(0).gameObject.SetActive(false);
				}
				if (this.createdobject == this.scrub)
				{
					iTween.MoveTo(this.scrub, iTween.Hash(new object[]
					{
						"x",
						this.sideobjs[2].transform.position.x,
						"y",
						this.sideobjs[2].transform.position.y,
						"time",
						0.2f
					}));
					iTween.ScaleTo(this.scrub, iTween.Hash(new object[]
					{
						"x",
						0,
						"y",
						0,
						"islocal",
						true,
						"delay",
						0.1f,
						"time",
						0.1f
					}));
				}
				// An unplaced object returns to its source in remainingobjs and shrinks away,
				// ready to be picked again.
				for (int i = 0; i < this.remainingobjs.Length; i++)
				{
					if (this.createdobject == this.mainobjs[i])
					{
						iTween.MoveTo(this.mainobjs[i], iTween.Hash(new object[]
						{
							"x",
							this.remainingobjs[i].transform.position.x,
							"y",
							this.remainingobjs[i].transform.position.y,
							"time",
							0.2f
						}));
						iTween.ScaleTo(this.mainobjs[i], iTween.Hash(new object[]
						{
							"x",
							0,
							"y",
							0,
							"islocal",
							true,
							"delay",
							0.1f,
							"time",
							0.1f
						}));
					}
				}
			}
			this.createdobject = null;
		}
	}

	/// <summary>
	/// Deactivating the extinguisher also hides its spray child.
	/// </summary>
	private void TurnOffFire()
	{
		this.fireestinguisher.SetActive(false);
	}

	/// <summary>
	/// Moves the bar 200 units right while its local x is below 0 and time1 is clear; the new
	/// position is written first and MoveFrom animates from the old spot, so -400 becomes -200 over
	/// 0.3 seconds.
	/// </summary>
	public void Left()
	{
		if (this.holder.transform.localPosition.x < 0f && this.time1 == 0f)
		{
			this.time1 = 0.3f;
			this.holder.transform.localPosition += new Vector3(200f, 0f, 0f);
			iTween.MoveFrom(this.holder, iTween.Hash(new object[]
			{
				"x",
				this.holder.transform.localPosition.x - 200f,
				"islocal",
				true,
				"time",
				0.3f
			}));
			base.Invoke("ResetTime", 1f);
		}
	}

	private void VaccumOff()
	{
		this.vaccumcleaner.SetActive(false);
	}

	/// <summary>
	/// Reopens Left and Right; invoked by name one second after a move, longer than the 0.3 second
	/// animation.
	/// </summary>
	private void ResetTime()
	{
		this.time1 = 0f;
	}

	/// <summary>
	/// Mirror of Left. It moves the bar 200 units left while x is above -800, so the bar has stops
	/// at 0, -200, -400, -600 and -800.
	/// </summary>
	public void Right()
	{
		if (this.holder.transform.localPosition.x > -800f && this.time1 == 0f)
		{
			this.time1 = 0.3f;
			this.holder.transform.localPosition -= new Vector3(200f, 0f, 0f);
			iTween.MoveFrom(this.holder, iTween.Hash(new object[]
			{
				"x",
				this.holder.transform.localPosition.x + 200f,
				"islocal",
				true,
				"time",
				0.3f
			}));
			base.Invoke("ResetTime", 1f);
		}
	}

	/// <summary>
	/// Waits 2 seconds, shows the final effect with the select sound, then after 2 more seconds
	/// pops in the done button.
	/// </summary>
	private IEnumerator ShowDone()
	{
		yield return new WaitForSeconds(2f);
		this.finaleffect.SetActive(true);
		this.GetComponent<AudioSource>().clip = this.selectsound;
		this.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2f);
		this.done.SetActive(true);
		iTween.ScaleFrom(this.done, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		yield break;
	}

	/// <summary>
	/// Bounces EventSystem.current.currentSelectedGameObject, so it expects a UI button click that
	/// leaves a selected object. Each action waits 0.5 seconds so the sound and spring bounce can
	/// play; any other name only bounces the button.
	/// </summary>
	public void LevelActions(string name1)
	{
		GameObject button = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom(button.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.8f,
			"y",
			0.8f,
			"easeType",
			iTween.EaseType.spring
		}));
		if (name1 == "Home")
		{
			this.PlayButtonSound();
			base.Invoke("Home", 0.5f);
		}
		if (name1 == "Pause")
		{
			this.PlayButtonSound();
			base.Invoke("Pause", 0.5f);
		}
		if (name1 == "Done")
		{
			this.PlayButtonSound();
			base.Invoke("LevelComplete", 0.5f);
		}
	}

	private void Home()
	{
		SceneManager.LoadScene("Menu");
	}

	/// <summary>
	/// Shows the pause page and calls ShowPausePage on its PausePage component, which must be
	/// attached.
	/// </summary>
	public void Pause()
	{
		this.pausepage.SetActive(true);
		this.pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
	}

	public void LevelComplete()
	{
		SceneManager.LoadScene("LevelComplete");
	}

	/// <summary>
	/// Called after each increment of finalno; it tests six or more, so it acts on the sixth
	/// finished step and on any after it.
	/// </summary>
	private void CheckAllObjs()
	{
		if (this.finalno >= 6)
		{
			this.helparrow4.SetActive(true);
			this.puzzleobj.GetComponent<BoxCollider>().enabled = true;
			iTween.ScaleFrom(this.helparrow4, iTween.Hash(new object[]
			{
				"x",
				0,
				"y",
				0,
				"time",
				0.5f
			}));
			// Bobs the arrow between 0.1 units left of its x and back every 0.8 seconds until the
			// puzzle is pressed.
			iTween.MoveFrom(this.helparrow4.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.helparrow4.transform.position.x - 0.1f,
				"time",
				0.8,
				"loopType",
				iTween.LoopType.pingPong,
				"easeType",
				iTween.EaseType.linear
			}));
		}
	}

	/// <summary>
	/// Replaces whatever clip the shared AudioSource holds, so a dialogue sound cuts off a running
	/// tool sound.
	/// </summary>
	public void PlayImagination()
	{
		this.GetComponent<AudioSource>().clip = this.imaginationsound;
		this.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Lifts every slot to world y 20 over 0.5 seconds and hides the scroll arrows, clearing the
	/// screen for dialogue; a help coroutine later brings the slots back to sidepos.
	/// </summary>
	private void MoveSideObjs()
	{
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			iTween.MoveTo(this.sideobjs[i], iTween.Hash(new object[]
			{
				"y",
				20,
				"time",
				0.5
			}));
		}
		this.leftarrow.SetActive(false);
		this.rightarrow.SetActive(false);
	}

	/// <summary>
	/// Runs after the fire step: the girl's then the boy's second line (child 1), three seconds
	/// each, then the slots drop back and the scroll arrows return.
	/// </summary>
	private IEnumerator ShowVaccumHelp()
	{
		yield return new WaitForSeconds(0.5f);
		this.girltext.SetActive(true);
		this.girltext.transform.GetChild(1).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(this.girltext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		this.PlayImagination();
		yield return new WaitForSeconds(3f);
		this.girltext.SetActive(false);
		this.girltext.transform.GetChild(1).transform.gameObject.SetActive(false);
		this.boytext.SetActive(true);
		this.boytext.transform.GetChild(1).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(this.boytext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		this.PlayImagination();
		yield return new WaitForSeconds(3f);
		this.boytext.SetActive(false);
		this.boytext.transform.GetChild(1).transform.gameObject.SetActive(false);
		// Only y is animated, so each slot returns to its saved height at whatever x the bar now
		// gives it.
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			this.sideobjs[i].SetActive(true);
			iTween.MoveTo(this.sideobjs[i], iTween.Hash(new object[]
			{
				"y",
				this.sidepos[i].y,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		this.leftarrow.SetActive(true);
		this.rightarrow.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Runs after the vacuum step and shows only the girl's third line (child 2) before restoring
	/// the slots.
	/// </summary>
	private IEnumerator ShowTowelHelp()
	{
		yield return new WaitForSeconds(0.5f);
		this.girltext.SetActive(true);
		this.girltext.transform.GetChild(2).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(this.girltext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		this.PlayImagination();
		yield return new WaitForSeconds(3f);
		this.girltext.SetActive(false);
		this.girltext.transform.GetChild(2).transform.gameObject.SetActive(false);
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			this.sideobjs[i].SetActive(true);
			iTween.MoveTo(this.sideobjs[i], iTween.Hash(new object[]
			{
				"y",
				this.sidepos[i].y,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		this.leftarrow.SetActive(true);
		this.rightarrow.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Runs after the scrub step and shows only the boy's third line (child 2) before restoring the
	/// slots, now that remainingobjs can be picked.
	/// </summary>
	private IEnumerator ShowNextHelp()
	{
		yield return new WaitForSeconds(0.5f);
		this.boytext.SetActive(true);
		this.boytext.transform.GetChild(2).transform.gameObject.SetActive(true);
		iTween.ScaleFrom(this.boytext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		this.PlayImagination();
		yield return new WaitForSeconds(3f);
		this.boytext.SetActive(false);
		this.boytext.transform.GetChild(2).transform.gameObject.SetActive(false);
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			this.sideobjs[i].SetActive(true);
			iTween.MoveTo(this.sideobjs[i], iTween.Hash(new object[]
			{
				"y",
				this.sidepos[i].y,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		this.leftarrow.SetActive(true);
		this.rightarrow.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Starts ShowDone by name, so it depends on that method name.
	/// </summary>
	public void PuzzleCompleted()
	{
		base.StartCoroutine("ShowDone");
	}

	/// <summary>
	/// Played when a step finishes and when a smoke element clears, replacing the tool clip on the
	/// shared source.
	/// </summary>
	public void PlayShineSound()
	{
		this.GetComponent<AudioSource>().clip = this.shinesound;
		this.GetComponent<AudioSource>().Play();
	}

	public void PlayButtonSound()
	{
		this.GetComponent<AudioSource>().clip = this.buttonsound;
		this.GetComponent<AudioSource>().Play();
	}

	public void PlaySelectSound()
	{
		this.GetComponent<AudioSource>().clip = this.selectsound;
		this.GetComponent<AudioSource>().Play();
	}
}
