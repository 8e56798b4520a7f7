/*
 * Drives a four-stage decorating level: leaves, then flowers, then butterflies, then ribbons are
 * dragged onto the round object. Awake hides every piece and button. The Start coroutine reveals
 * the first stage, and each Check method starts the coroutine that reveals the next stage once
 * enough pieces are placed. Update runs one shared drag cycle for all four groups: press selects a
 * piece, holding drags it and places it when its forward ray hits round, and releasing sends an
 * unplaced piece back to the world position recorded when it was revealed. Only one ribbon stays
 * placed at a time, and the button handlers finish the level through LevelActions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class Level7 : MonoBehaviour {

	public GameObject[] helptexts;

	public AudioClip taskcompletesound;
	public AudioClip selectsound;
	public AudioClip shinesound;

	public GameObject finaleffect;
	public GameObject effect;

	public GameObject done;

	public GameObject home;
	public GameObject pause;
	public GameObject pausepage;

	public GameObject dribbon;
	public GameObject[] dleaves;
	public GameObject[] dflowers;
	public GameObject[] dbutterflies;

	public GameObject round;

	/// <summary>
	/// Static, so its value survives scene loads. It holds the index of the last ribbon dropped
	/// onto the round object.
	/// </summary>
	public static int ribbonnum = 0;

	public GameObject leavesholder;
	public GameObject[] leaves;
	/// <summary>
	/// Placement counters. Each group's counter is compared against that group's threshold in its
	/// Check method.
	/// </summary>
	public int leavescount;
	public Vector3[] leavespos;
	public Vector3[] leavesscale;
	public GameObject helparrow1;

	public float xpos;
	public float diff;
	public GameObject createdobject;

	/// <summary>
	/// Index of the ribbon currently sitting on the round object. A new ribbon placement sends this
	/// one back.
	/// </summary>
	public int oldribbon;
	public GameObject flowersholder;
	public GameObject[] flowers;
	public int flowerscount;
	public Vector3[] flowerspos;
	public Vector3[] flowersscale;
	public GameObject flowerhelparrow;

	public GameObject butterfliesholder;
	public GameObject[] butterflies;
	public int butterfliescount;
	public Vector3[] butterfliespos;
	public Vector3[] butterfliesscale;
	public GameObject butterflieshelparrow;

	public GameObject ribbonsholder;
	public GameObject[] ribbons;
	public int ribbonscount;
	public Vector3[] ribbonspos;
	public Vector3[] ribbonsscale;
	public GameObject ribbonshelparrow;
	/// <summary>
	/// Index of the ribbon just placed, which is copied into oldribbon by CheckRibbonCount.
	/// </summary>
	public int ribbonno;

	void Awake()
	{
		round.SetActive(false);

		for (int i = 0; i < leaves.Length; i++)
		{
			leaves[i].SetActive(false);
		}
		for (int i = 0; i < flowers.Length; i++)
		{
			flowers[i].SetActive(false);
		}
		for (int i = 0; i < butterflies.Length; i++)
		{
			butterflies[i].SetActive(false);
		}
		// helptexts is cleared inside the ribbons loop, so it needs at least as many entries as
		// ribbons. helptexts indices 0 to 3 are also used by the stage coroutines.
		for (int i = 0; i < ribbons.Length; i++)
		{
			helptexts[i].SetActive(false);
			ribbons[i].SetActive(false);
		}
		done.SetActive(false);
		home.SetActive(false);
		pause.SetActive(false);
	}

	IEnumerator Start()
	{
		if (GirlGameConfigs.mee)
		{
			// The ad call is made only when GirlGameConfigs.mee is set.
			GirlGameConfigs.mee.showRotationAds(7, AdsPageType.ingame, false);
		}
		// The waits stagger the intro: 1 s before round appears, 0.5 s, then help text 0 for 3 s,
		// then home and pause 0.5 s apart.
		yield return new WaitForSeconds(1f);

		round.SetActive(true);
		iTween.ScaleFrom(round, iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(0.5f);

		helptexts[0].SetActive(true);
		iTween.ScaleFrom(helptexts[0], iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(3f);
		helptexts[0].SetActive(false);

		home.SetActive(true);
		iTween.ScaleFrom(home, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);

		pause.SetActive(true);
		iTween.ScaleFrom(pause, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);

		leavesholder.SetActive(true);
		for (int i = 0; i < leaves.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			leaves[i].SetActive(true);
			// The position and scale are recorded before ScaleFrom runs, so the stored scale is
			// the full-size value that the release tween restores. These are world positions,
			// unlike the local values used for placement.
			leavespos[i] = leaves[i].transform.position;
			leavesscale[i] = leaves[i].transform.localScale;
			iTween.ScaleFrom(leaves[i], iTween.Hash("x", 0, "y", 0));
		}

		yield return new WaitForSeconds(0.5f);

		helparrow1.SetActive(true);
		// MoveFrom with pingPong bobs the arrow 0.1 units vertically for as long as it stays
		// active. The arrow is hidden when a leaf is picked.
		iTween.MoveFrom(helparrow1.gameObject, iTween.Hash("y", helparrow1.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}

	void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0))
		{
			// One raycast is checked against all four groups. Pieces that are still inactive
			// cannot be hit, so in practice only the revealed groups respond.
			if (Physics.Raycast(ray, out hit, 1000))
			{
				for (int i = 0; i < leaves.Length; i++)
				{
					if (hit.collider.gameObject == leaves[i])
					{
						leaves[i].transform.localScale = Vector3.one;
						createdobject = leaves[i];
						xpos = Input.mousePosition.x;
						helparrow1.gameObject.SetActive(false);
						PlaySelectSound();
					}
				}

				for (int i = 0; i < flowers.Length; i++)
				{
					if (hit.collider.gameObject == flowers[i])
					{
						flowers[i].transform.localScale = Vector3.one;
						createdobject = flowers[i];
						xpos = Input.mousePosition.x;
						flowerhelparrow.gameObject.SetActive(false);
						PlaySelectSound();
					}
				}

				for (int i = 0; i < butterflies.Length; i++)
				{
					if (hit.collider.gameObject == butterflies[i])
					{
						butterflies[i].transform.localScale = Vector3.one;
						createdobject = butterflies[i];
						xpos = Input.mousePosition.x;
						butterflieshelparrow.gameObject.SetActive(false);
						PlaySelectSound();
					}
				}

				for (int i = 0; i < ribbons.Length; i++)
				{
					if (hit.collider.gameObject == ribbons[i])
					{
						ribbons[i].transform.localScale = Vector3.one;
						createdobject = ribbons[i];
						xpos = Input.mousePosition.x;
						ribbonshelparrow.gameObject.SetActive(false);
						PlaySelectSound();
					}
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			if (createdobject != null)
			{
				// The piece is placed at the pointer, and its local z is then reset to 0 so it
				// stays in its parent's plane.
				createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, 0);

				Vector3 fwd = createdobject.transform.TransformDirection(Vector3.forward * 1000);
				RaycastHit dummyhit;
				if (Physics.Raycast(createdobject.transform.position, fwd, out dummyhit, 1000))
				{
					print(dummyhit.collider.gameObject.name);
					// Any piece counts as placed when its forward ray hits round. Its group index
					// then chooses the target slot: dleaves[i], dflowers[i] or dbutterflies[i], or
					// dribbon for every ribbon.
					if (dummyhit.collider.gameObject == round)
					{
						for (int i = 0; i < leaves.Length; i++)
						{
							if (createdobject == leaves[i])
							{
								Instantiate(effect, dleaves[i].transform.position, Quaternion.identity);
								createdobject.GetComponent<BoxCollider>().enabled = false;
								createdobject.transform.parent = dleaves[i].transform;
								iTween.MoveTo(leaves[i], iTween.Hash("x", 0, "y", 0, "islocal", true));
								leavescount++;
								CheckLeavesCount();
								// Once createdobject is cleared, the later group loops compare
								// against null and match nothing, so a drop is handled only once.
								createdobject = null;
								PlayShineSound();
							}
						}
						for (int i = 0; i < flowers.Length; i++)
						{
							if (createdobject == flowers[i])
							{
								Instantiate(effect, dflowers[i].transform.position, Quaternion.identity);
								createdobject.GetComponent<BoxCollider>().enabled = false;
								createdobject.transform.parent = dflowers[i].transform;
								iTween.MoveTo(flowers[i], iTween.Hash("x", 0, "y", 0, "islocal", true));
								flowerscount++;
								CheckFlowersCount();
								createdobject = null;
								PlayShineSound();
							}
						}
						for (int i = 0; i < butterflies.Length; i++)
						{
							if (createdobject == butterflies[i])
							{
								Instantiate(effect, dbutterflies[i].transform.position, Quaternion.identity);
								createdobject.GetComponent<BoxCollider>().enabled = false;
								createdobject.transform.parent = dbutterflies[i].transform;
								iTween.MoveTo(butterflies[i], iTween.Hash("x", 0, "y", 0, "islocal", true));
								butterfliescount++;
								CheckButterFliesCount();
								createdobject = null;
								PlayShineSound();
							}
						}
						for (int i = 0; i < ribbons.Length; i++)
						{
							if (createdobject == ribbons[i])
							{
								ribbonnum = i;
								
								Instantiate(effect, dribbon.transform.position, Quaternion.identity);
								// done is hidden here and then shown again with a fresh scale-in
								// animation by CheckRibbonCount.
								done.SetActive(false);
								createdobject.GetComponent<BoxCollider>().enabled = false;
								createdobject.transform.parent = dribbon.transform;
								ribbonno = i;
								iTween.MoveTo(ribbons[i], iTween.Hash("x", 0, "y", 0, "islocal", true));
								ribbonscount++;
								CheckRibbonCount();
								createdobject = null;
								PlayShineSound();
							}
						}
					}
				}

			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (createdobject != null)
			{
				for (int i = 0; i < leaves.Length; i++)
				{
					if (createdobject == leaves[i])
					{
						print("I am a leaf");
						// No islocal is passed, so the piece moves to the world position recorded
						// when its group was revealed.
						iTween.MoveTo(createdobject, iTween.Hash("x", leavespos[i].x, "y", leavespos[i].y, "time", 0.5f));
						iTween.ScaleTo(createdobject, iTween.Hash("x", leavesscale[i].x, "y", leavesscale[i].y, "time", 0.5f));
					}
				}
				for (int i = 0; i < flowers.Length; i++)
				{
					if (createdobject == flowers[i])
					{
						print("I am a flower");
						iTween.MoveTo(createdobject, iTween.Hash("x", flowerspos[i].x, "y", flowerspos[i].y, "time", 0.5f));
						iTween.ScaleTo(createdobject, iTween.Hash("x", flowersscale[i].x, "y", flowersscale[i].y, "time", 0.5f));
					}
				}
				for (int i = 0; i < butterflies.Length; i++)
				{
					if (createdobject == butterflies[i])
					{
						print("I am a butterfly");
						iTween.MoveTo(createdobject, iTween.Hash("x", butterfliespos[i].x, "y", butterfliespos[i].y, "time", 0.5f));
						iTween.ScaleTo(createdobject, iTween.Hash("x", butterfliesscale[i].x, "y", butterfliesscale[i].y, "time", 0.5f));
					}
				}
				for (int i = 0; i < ribbons.Length; i++)
				{
					if (createdobject == ribbons[i])
					{
						print("I am a ribbon");
						iTween.MoveTo(createdobject, iTween.Hash("x", ribbonspos[i].x, "y", ribbonspos[i].y, "time", 0.5f));
						iTween.ScaleTo(createdobject, iTween.Hash("x", ribbonsscale[i].x, "y", ribbonsscale[i].y, "time", 0.5f));
					}
				}
			}
			// Cleared on every release, so a drag never carries over to the next press.
			createdobject = null;
		}
	}

	void CheckLeavesCount()
	{
		// Because the test uses >=, every leaf placed at or past the third leaf starts ShowFlowers
		// again. The same holds for the flower and butterfly checks.
		if(leavescount >= 3)
		{
			StartCoroutine("ShowFlowers");
		}
	}
	void CheckFlowersCount()
	{
		if (flowerscount >= 7)
		{
			StartCoroutine("ShowButterFlies");
		}
	}
	void CheckButterFliesCount()
	{
		if (butterfliescount >= 5)
		{
			StartCoroutine("ShowRibbons");
		}
	}
	/// <summary>
	/// This swaps ribbons so only one stays on the cake. For example, if ribbon 2 is placed first,
	/// oldribbon becomes 2. If ribbon 0 is placed next, ribbonscount becomes 2, ribbon 2 goes back
	/// under ribbonsholder with its collider re-enabled, and oldribbon becomes 0.
	/// </summary>
	void CheckRibbonCount()
	{
		if (ribbonscount == 1)
		{
			oldribbon = ribbonno;
			print("done");
			done.SetActive(true);
			iTween.ScaleFrom(done, iTween.Hash("x", 0, "y", 0, "time", 0.5));
		}

		if (ribbonscount > 1)
		{
			ribbons[oldribbon].transform.parent = ribbonsholder.transform;
			ribbons[oldribbon].GetComponent<BoxCollider>().enabled = true;
			// The returned ribbon is tweened to its recorded world position. It is given no
			// ScaleTo, so it keeps the scale it had when it was picked.
			iTween.MoveTo(ribbons[oldribbon],iTween.Hash("x", ribbonspos[oldribbon].x, "y", ribbonspos[oldribbon].y, "time", 0.5f));
			oldribbon = ribbonno;
			done.SetActive(true);
			iTween.ScaleFrom(done, iTween.Hash("x", 0, "y", 0, "time", 0.5));
			print("done");
		}
	}

	#region ShowObjs
	/// <summary>
	/// Reveals the next group in the same pattern as Start: help text for 3 s, the pieces one every
	/// 0.1 s with their poses recorded, then a bobbing help arrow. ShowButterFlies and ShowRibbons
	/// repeat this with help texts 2 and 3.
	/// </summary>
	IEnumerator ShowFlowers()
	{
		yield return new WaitForSeconds(0.5f);

		helptexts[1].SetActive(true);
		iTween.ScaleFrom(helptexts[1], iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(3f);
		helptexts[1].SetActive(false);

		flowersholder.SetActive(true);
		for (int i = 0; i < flowers.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			flowers[i].SetActive(true);
			flowerspos[i] = flowers[i].transform.position;
			flowersscale[i] = flowers[i].transform.localScale;
			iTween.ScaleFrom(flowers[i], iTween.Hash("x", 0, "y", 0));
		}

		flowerhelparrow.SetActive(true);
		iTween.MoveFrom(flowerhelparrow.gameObject, iTween.Hash("y", flowerhelparrow.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
	IEnumerator ShowButterFlies()
	{
		yield return new WaitForSeconds(0.5f);

		helptexts[2].SetActive(true);
		iTween.ScaleFrom(helptexts[2], iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(3f);
		helptexts[2].SetActive(false);

		butterfliesholder.SetActive(true);
		for (int i = 0; i < butterflies.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			butterflies[i].SetActive(true);
			butterfliespos[i] = butterflies[i].transform.position;
			butterfliesscale[i] = butterflies[i].transform.localScale;
			iTween.ScaleFrom(butterflies[i], iTween.Hash("x", 0, "y", 0));
		}

		butterflieshelparrow.SetActive(true);
		iTween.MoveFrom(butterflieshelparrow.gameObject, iTween.Hash("y", butterflieshelparrow.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
	IEnumerator ShowRibbons()
	{
		yield return new WaitForSeconds(0.5f);

		helptexts[3].SetActive(true);
		iTween.ScaleFrom(helptexts[3], iTween.Hash("x", 0, "y", 0));
		yield return new WaitForSeconds(3f);
		helptexts[3].SetActive(false);

		ribbonsholder.SetActive(true);
		for (int i = 0; i < ribbons.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			ribbons[i].SetActive(true);
			ribbonspos[i] = ribbons[i].transform.position;
			ribbonsscale[i] = ribbons[i].transform.localScale;
			iTween.ScaleFrom(ribbons[i], iTween.Hash("x", 0, "y", 0));
		}

		ribbonshelparrow.SetActive(true);
		iTween.MoveFrom(ribbonshelparrow.gameObject, iTween.Hash("y", ribbonshelparrow.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
	#endregion

	#region Delegates
	/// <summary>
	/// Button handler keyed by name1. The pressed button pulses in from 0.8 scale with a spring
	/// ease. Home and Pause run after 0.5 s through Invoke, which finds them by name.
	/// </summary>
	public void LevelActions(string name1)
	{
		GameObject sel = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom(sel.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
		if (name1 == "Home")
		{
			Invoke("Home", 0.5f);
		}
		if (name1 == "Pause")
		{
			Invoke("Pause", 0.5f);
		}
		if (name1 == "Done")
		{
			// Done hides its button, starts the final effect and sound, and loads the
			// LevelComplete scene 3 s later.
			done.SetActive(false);
			finaleffect.SetActive(true);
			GetComponent<AudioSource>().clip = taskcompletesound;
			GetComponent<AudioSource>().Play();

			Invoke("LevelComplete", 3f);
		}
	}

	void Home()
	{
		SceneManager.LoadScene("Menu");
	}

	public void Pause()
	{
		// The page is activated before ShowPausePage is called on its PausePage component.
		pausepage.SetActive(true);
		pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
	}

	public void LevelComplete()
	{
		SceneManager.LoadScene("LevelComplete");
	}

	/// <summary>
	/// Both sound methods share one AudioSource, so starting either clip cuts off whatever clip is
	/// already playing.
	/// </summary>
	public void PlaySelectSound()
	{
		GetComponent<AudioSource>().clip = selectsound;
		GetComponent<AudioSource>().Play();
	}

	public void PlayShineSound()
	{
		GetComponent<AudioSource>().clip = shinesound;
		GetComponent<AudioSource>().Play();
	}
	#endregion
}
