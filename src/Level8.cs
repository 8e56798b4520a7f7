/*
 * Runs a drag-and-drop decorating level and then a chain of reward animations. Awake hides the
 * scene pieces, and the Start coroutine reveals them one after another, recording each draggable
 * item's resting position, scale and rotation. Update picks an item under the mouse and drags it,
 * casting a ray forward from it to find a target in dobjs; it snaps onto a target with the same
 * index or one from a fixed list of swap pairs, and otherwise returns to its recorded place when
 * released. Twenty placements bring in the cake holder, and the UI callbacks CakeActions, Gift and
 * Bokehclicked then start coroutines for the cake, gifts, characters, ribbon and done button.
 * Every sound goes through one AudioSource, so each new clip replaces the previous one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level8 : MonoBehaviour {
	public AudioClip taskcompletesound, buttonsound, selectsound, itemplacedsound, shinesound;
	public GameObject boy, girl, table, ballon1, ballon2, balloondown, light;
	/// <summary>
	/// dobjs[i] is the target slot for objs[i]; pos, scales and rot are written by the same index
	/// in Start, so they need at least as many entries as objs.
	/// </summary>
	public GameObject[] dobjs, objs;
	public Vector3[] pos, scales, rot;
	/// <summary>
	/// Counts placed items; CheckTotalCount compares it against 20.
	/// </summary>
	public int totalcount = 0;
	public GameObject cakeholder;
	public GameObject[] cakes, mcakes;
	public GameObject helparrow;
	public float xpos, diff;
	public GameObject createdobject;
	/// <summary>
	/// Cake index stored by CakeActions and read by Showcake after its delay.
	/// </summary>
	int no;
	public GameObject giftbutton;
	public GameObject[] gifts;
	public GameObject bokeh, mbokeh, ribbon;
	public Sprite[] ribbons;
	public GameObject effect;
	public GameObject done, home, pause, pausepage;
	public GameObject finaleffect;
	// Use this for initialization
	void Awake(){
		// Everything starts hidden so that Start can bring each piece in with its own tween.
		for (int i=0; i<objs.Length; i++)
		{
			objs[i].SetActive(false);
		}
		boy.SetActive(false);
		girl.SetActive(false);
		table.SetActive(false);
		ballon1.SetActive(false);
		ballon2.SetActive(false);
		balloondown.SetActive(false);
		light.SetActive(false);
		cakeholder.SetActive(false);
		done.SetActive (false);
		home.SetActive (false);
		pause.SetActive (false);
	}

	/// <summary>
	/// Runs as a coroutine so that the reveals are spaced out: 0.5 + 1 + 1 + 0.5 + 0.5 + 0.5
	/// seconds, or 4 seconds, pass before the first draggable item appears.
	/// </summary>
	IEnumerator Start () {
		if (GirlGameConfigs.mee) 
			GirlGameConfigs.mee.showRotationAds(8, AdsPageType.ingame, false);
		home.SetActive (true);
		iTween.ScaleFrom (home, iTween.Hash ("x", 0, "y", 0, "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		pause.SetActive (true);
		iTween.ScaleFrom (pause, iTween.Hash ("x", 0, "y", 0, "time", 0.5f));
		yield return new WaitForSeconds (1f);
		table.SetActive (true);
		iTween.ScaleFrom (table, iTween.Hash ("x", 0, "y", 0));
		yield return new WaitForSeconds (1f);
		light.SetActive (true);
		iTween.MoveFrom (light, iTween.Hash ("y", 5, "easeType", iTween.EaseType.spring));
		yield return new WaitForSeconds (0.5f);
		balloondown.SetActive (true);
		iTween.MoveFrom (balloondown, iTween.Hash ("y", -5, "easeType", iTween.EaseType.spring));
		yield return new WaitForSeconds (0.5f);
		ballon1.SetActive (true);
		ballon2.SetActive (true);
		iTween.MoveFrom (ballon1, iTween.Hash ("x", -5, "easeType", iTween.EaseType.spring));
		iTween.MoveFrom (ballon2, iTween.Hash ("x", 5, "easeType", iTween.EaseType.spring));
		yield return new WaitForSeconds (0.5f);
		
		for (int i=0; i<objs.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			objs[i].SetActive (true);
			// The transform is read before ScaleFrom runs, which jumps the scale to zero, so the
			// recorded scale is the item's final size; the mouse-up branch of Update tweens back
			// to these values.
			pos[i] = objs[i].transform.position;
			scales[i] = objs[i].transform.localScale;
			rot[i] = objs[i].transform.eulerAngles;
			iTween.ScaleFrom (objs[i], iTween.Hash ("x", 0, "y", 0));
		}
		
	}
	void Update(){
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit;
		if (Input.GetMouseButtonDown (0) )
		{
			if (Physics.Raycast (ray, out hit, 1000))
			{
				for (int i=0; i<objs.Length; i++)
				{
					// A pressed item becomes createdobject and is set to unit scale while it is
					// dragged.
					if(hit.collider.gameObject == objs[i].gameObject)
					{
						objs[i].transform.localScale = Vector3.one;
						createdobject = objs[i];
						xpos = Input.mousePosition.x;
						PlaySelectSound ();
					}
				}
				
			}
		}
		if (Input.GetMouseButton (0) && createdobject != null)
		{
			// Places the item at 100 units from the camera under the cursor, then forces its local
			// z to 100 so that it keeps a fixed depth under its parent.
			createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,100f));
			createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x,createdobject.transform.localPosition.y,100);
			// A ray from the dragged item along its own forward axis finds the slot it is hovering
			// over.
			Vector3 fwd = createdobject.transform.TransformDirection(Vector3.forward * 1000);
			
			RaycastHit hit1;
			if (Physics.Raycast(createdobject.transform.position, fwd, out hit1, 1000))
			{
				print(hit1.collider.gameObject.name);
				for (int i=0; i<objs.Length; i++)
				{
					// Here i indexes the slot that was hit and j, below, the item being dragged.
					if(hit1.collider.gameObject == dobjs[i].gameObject )
					{
						
						print (i);
						for (int j=0; j<objs.Length; j++)
						{
							if(createdobject == objs[j])
							{
								print (j);
								// Pairs of items that may fill each other's slots; for example,
								// dragging objs[14] over dobjs[5] gives i = 5 and j = 14, which
								// matches and places the item.
								if( (i == 5 && j == 14) || (i == 14 && j == 5) || (i == 6 && j == 16) || (i == 16 && j == 6) || (i == 7 && j == 8) || (i == 8 && j == 7) || (i == 9 && j == 17) || (i == 17 && j == 9) || (i == 18 && j == 19) || (i == 19 && j == 18) )
								{
									totalcount++;
									// Parenting to the slot and then tweening the local position
									// to (0, 0) centres the item on it; disabling both colliders
									// stops the item from being picked again and the slot from
									// being hit again.
									createdobject.transform.parent = dobjs[i].transform;
									objs[j].GetComponent<BoxCollider>().enabled = false;
									dobjs[i].GetComponent<BoxCollider>().enabled = false;
									iTween.MoveTo (objs[j], iTween.Hash ("x", 0, "y", 0,"islocal",true));
									iTween.RotateTo(objs[j], iTween.Hash ("x", dobjs[i].transform.eulerAngles.x, "y", dobjs[i].transform.eulerAngles.y, "z", dobjs[i].transform.eulerAngles.z));
									CheckTotalCount ();
									PlayPlacedSound ();
									// Clearing createdobject ends the drag, so the mouse-up branch
									// does not send the item back.
									createdobject = null;
									print ("working"+ i);
									GameObject cloned = Instantiate(effect, dobjs[i].transform.position - new Vector3(0,0.2f,0), Quaternion.identity);
									// Keeps the effect's x and y but moves its z to 0.
									cloned.transform.localPosition = new Vector3(cloned.transform.position.x,cloned.transform.position.y,0);
									PlayShineSound ();
									return;
								}
								else
								{
									// Outside the swap pairs, a slot accepts only the item with
									// its own index.
									if(i == j)
									{
										totalcount++;
										createdobject.transform.parent = dobjs[i].transform;
										objs[i].GetComponent<BoxCollider>().enabled = false;
										dobjs[i].GetComponent<BoxCollider>().enabled = false;
										iTween.MoveTo (objs[i], iTween.Hash ("x", 0, "y", 0,"islocal",true));
										iTween.RotateTo(objs[i], iTween.Hash ("x", dobjs[i].transform.eulerAngles.x, "y", dobjs[i].transform.eulerAngles.y, "z", dobjs[i].transform.eulerAngles.z));
										CheckTotalCount ();
										PlayPlacedSound ();
										createdobject = null;
										GameObject cloned = Instantiate(effect, dobjs[i].transform.position - new Vector3(0,0.2f,0), Quaternion.identity);
										cloned.transform.localPosition = new Vector3(cloned.transform.position.x,cloned.transform.position.y,0);
										
										print ("working"+ i);
										PlayShineSound ();
									}
								}
							}
						}
					}
				}
			}
			
		}
		if (Input.GetMouseButtonUp (0))
		{
			if(createdobject != null)
			{
				for (int i=0; i<objs.Length; i++)
				{
					if(createdobject == objs[i])
					{
						print ("I am a leaf");
						// A release without a placement tweens the item back to the x and y of its
						// recorded position and scale over 0.5 seconds.
						iTween.MoveTo (createdobject, iTween.Hash ("x", pos[i].x, "y", pos[i].y,"time",0.5f));
						iTween.ScaleTo (createdobject, iTween.Hash ("x", scales[i].x, "y", scales[i].y, "time",0.5f));
						
					}
				}
			}
			createdobject = null;
		}
	}
	void CheckTotalCount () {
		// Twenty placements are needed; the check runs after each increment, and using >= keeps it
		// true for any later count.
		if (totalcount >= 20) 
		{
			print ("now you have to show cakes");
			cakeholder.SetActive (true);
			iTween.MoveFrom (cakeholder, iTween.Hash ("y", 10));
		}
	}
	/// <summary>
	/// UI callback with a cake index; it raises the cake holder out of view while Showcake waits
	/// 0.5 seconds before showing cakes[num].
	/// </summary>
	public void CakeActions(int num)
	{
		no = num;
		StartCoroutine ("Showcake");
		iTween.MoveTo (cakeholder, iTween.Hash ("y", 10));
	}
	IEnumerator Showcake()
	{
		yield return new WaitForSeconds (0.5f);
		cakes [no].SetActive (true);
		iTween.ScaleFrom (cakes [no], iTween.Hash ("x", 0, "y", 0));
		Instantiate(effect, cakes[no].transform.position - new Vector3(0,0.2f,0), Quaternion.identity);
		PlayShineSound ();
		yield return new WaitForSeconds (0.5f);
		// The gift button appears only after the cake, so Gift follows CakeActions.
		giftbutton.SetActive (true);
	}
	public void Gift()
	{
		giftbutton.SetActive (false);
		StartCoroutine ("ShowGifts");
	}
	IEnumerator ShowGifts()
	{
		// Each gift takes 0.4 seconds to appear, and its shine sound restarts the shared
		// AudioSource.
		for (int i=0; i<gifts.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			gifts[i].SetActive (true);
			iTween.ScaleFrom (gifts[i], iTween.Hash ("x", 0, "y", 0));
			yield return new WaitForSeconds (0.2f);
			Instantiate(effect, gifts[i].transform.position - new Vector3(0,0.2f,0), Quaternion.identity);
			GetComponent<AudioSource>().clip = shinesound;
			GetComponent<AudioSource>().Play ();
		}
		yield return new WaitForSeconds (0.5f);
		boy.SetActive (true);
		girl.SetActive (true);
		iTween.MoveFrom (boy, iTween.Hash ("x", 5, "easeType", iTween.EaseType.spring));
		iTween.MoveFrom (girl, iTween.Hash ("x", -5, "easeType", iTween.EaseType.spring));
		yield return new WaitForSeconds (1f);
		bokeh.SetActive (true);
		iTween.ScaleFrom (bokeh, iTween.Hash ("x", 0, "y", 0));
		helparrow.SetActive (true);
		
		// A ping-pong MoveFrom keeps the arrow sliding 0.1 units back and forth along x until
		// Bokehclicked hides it.
		iTween.MoveFrom(helparrow.gameObject, iTween.Hash("x",helparrow.transform.position.x - 0.1f , "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear)); 
	}
	public void Bokehclicked()
	{
		//ribbon
		bokeh.SetActive (false);
		mbokeh.SetActive (true);
		// The ribbon sprite is chosen by the static Level7.ribbonnum, which must be a valid index
		// into ribbons.
		ribbon.GetComponent<Image> ().sprite = ribbons [Level7.ribbonnum];
		iTween.ScaleFrom (mbokeh, iTween.Hash ("x", 0, "y", 0));
		helparrow.SetActive (false);
		Instantiate(effect, mbokeh.transform.position - new Vector3(0,0.2f,0), Quaternion.identity);
		GetComponent<AudioSource>().clip = shinesound;
		GetComponent<AudioSource>().Play ();
		StartCoroutine ("ShowDone");
	}
	/// <summary>
	/// Waits 2 seconds before the final effect and the completion sound, then 2 more before the
	/// done button.
	/// </summary>
	IEnumerator ShowDone()
	{
		yield return new WaitForSeconds (2f);
		finaleffect.SetActive (true);
		GetComponent<AudioSource> ().clip = taskcompletesound;
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (2f);
		done.SetActive (true);
		iTween.ScaleFrom (done, iTween.Hash ("x", 0, "y", 0));
	}
	/// <summary>
	/// Button callback: it bounces the pressed button from 0.8 scale, and Invoke delays the action
	/// 0.5 seconds so that the sound and tween can play before a scene loads; other names only
	/// animate the button.
	/// </summary>
	public void LevelActions(string name1)
	{
		GameObject go = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom (go.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
		
		if(name1 == "Home")
		{
			PlayButtonSound ();
			Invoke("Home",0.5f);
		}
		if (name1 == "Pause")
		{
			PlayButtonSound ();
			Invoke("Pause",0.5f);
		}
		if (name1 == "Done")
		{
			PlayButtonSound ();
			Invoke("LevelComplete",0.5f);
		}
	}
	void Home()
	{
		SceneManager.LoadScene("Menu");
	}
	public void Pause()
	{
		pausepage.SetActive (true);
		pausepage.gameObject.GetComponent<PausePage> ().ShowPausePage ();
	}
	public void LevelComplete()
	{
		SceneManager.LoadScene("LevelComplete");
	}
	/// <summary>
	/// Each Play*Sound call swaps the clip on the shared AudioSource and restarts playback.
	/// </summary>
	public void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip = buttonsound;
		GetComponent<AudioSource>().Play ();
	}
	public void PlaySelectSound()
	{
		GetComponent<AudioSource>().clip = selectsound;
		GetComponent<AudioSource>().Play ();
	}
	
	public void PlayPlacedSound()
	{
		GetComponent<AudioSource>().clip = itemplacedsound;
		GetComponent<AudioSource>().Play ();
	}
	public void PlayShineSound()
	{
		GetComponent<AudioSource>().clip = shinesound;
		GetComponent<AudioSource>().Play ();
	}
}
