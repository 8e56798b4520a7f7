/*
 * Runs an ice cream step: after MoveToCenter slides this object in and shows an intro line, the
 * player taps one of the flavour buttons in the bottom strip and drags a copy towards the bowl. A
 * forward raycast from the dragged piece detects the bowl, snaps the flavour to its stored upper
 * position and marks it placed. IceCreamClicked then swaps the bowl's sprite, moves the bowl onto
 * a Level3 plate and reports completion. The fields num, createdobject, placednum and
 * icecreamcreated carry the selection between Update and the click handlers. Unlock flags live in
 * PlayerPrefs keys IceCream0 to IceCream3.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IceCream : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static IceCream instance;

	public GameObject icecreamhelp, mainobj, bowlmain;
	public AudioClip itemmoved, selectsound, shinesound;
	public Vector3[] pos, uppos;
	public GameObject downstrip;
	public GameObject[] downobjs, icecreamelements;
	public Sprite[] icecreamsprites;
	public GameObject createdobject;
	/// <summary>
	/// Index of the last tapped strip button; it is set even for a locked flavour, so UnLockElement
	/// unlocks that one.
	/// </summary>
	int num; 
	int placednum;
	bool icecreamcreated;
	void Awake () {
		instance = this;
		// GetInt returns 0 for a missing key, so this seeding runs once per device: IceCream0
		// becomes 1 (unlocked) and IceCream1 to IceCream3 become 0.
		if (PlayerPrefs.GetInt ("ttIceCream") <= 0) {
			PlayerPrefs.SetInt ("ttIceCream", 1);
			for (int i = 0; i < 4; i++) {
				if (i < 1) {
					PlayerPrefs.SetInt ("IceCream" + i, 1);
				} else {
					PlayerPrefs.SetInt ("IceCream" + i, 0);
				}
			}
		}
	}
	void OnEnable(){
		bowlmain.SetActive (false);
		downstrip.SetActive (false);
		for(int i=0;i<downobjs.Length;i++){
			// Captures the layout positions every time the object is enabled, so pos and uppos
			// must be at least as long as downobjs, and icecreamelements must be too.
			pos [i] = downobjs [i].transform.localPosition;
			uppos [i] = icecreamelements [i].transform.localPosition;
		}
		foreach(Transform p in downstrip.transform){
			p.gameObject.SetActive (false);
		}
	}
	public void MoveToCenter(){
		StartCoroutine ("Center");
	}
	IEnumerator Center(){
		iTween.MoveFrom (gameObject, iTween.Hash("x",-20));
		yield return new WaitForSeconds (1);
		yield return new WaitForSeconds (1);
		Level3.instance.helpimg.SetActive (true);
		Level3.instance.helpimg.transform.GetChild (0).transform.gameObject.GetComponent<Text>().text = "I love eating icecreams";
		iTween.ScaleFrom (Level3.instance.helpimg, iTween.Hash ("x", 0,"y",0));
		Level3.instance.PlayImagination ();
		yield return new WaitForSeconds (3);
		Level3.instance.helpimg.SetActive (false);
		downstrip.SetActive (true);
		iTween.ScaleFrom (downstrip, iTween.Hash ("x", 0, "y", 0));
		CheckLocks ();
		yield return new WaitForSeconds (1);
		for (int i = 0; i < downobjs.Length; i++) {
			GetComponent<AudioSource>().clip = itemmoved;
			GetComponent<AudioSource>().Play ();
			yield return new WaitForSeconds (0.1f);
			downobjs [i].gameObject.SetActive (true);
			downobjs [i].transform.localPosition = pos [i];
			// Every button slides in from the x of slot 3 to its own slot, so at least four
			// buttons are required.
			iTween.MoveFrom (downobjs [i], iTween.Hash ("x", pos [3].x, "time", 0.1f, "islocal", true));
		}
		bowlmain.SetActive (true);
		iTween.ScaleFrom (bowlmain, iTween.Hash ("x", 0, "y", 0));
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray1, out hit, 1000f)) {
				for (int i = 0; i < downobjs.Length; i++) {
					if (hit.collider.gameObject == downobjs [i]) {
						num = i;
						// A locked flavour shows an ad and starts no drag, so createdobject stays
						// null.
						if (PlayerPrefs.GetInt ("IceCream" + i) == 1) {
							icecreamelements [i].gameObject.SetActive (true);
							createdobject = icecreamelements [i];
							GetComponent<AudioSource>().clip = selectsound;
							GetComponent<AudioSource>().Play ();
						} else {
							GirlGameConfigs.mee.ShowAd (string.Empty);
							print ("need to show video");
						}
					}
				}
			}
		}
		if (Input.GetMouseButton (0)) {
			if (createdobject != null) {
				RaycastHit hit;
				// The screen point is converted with z 0, then the local z is forced to -50 so the
				// piece sits in front; its forward ray of 100 units looks for a collider named
				// bowl.
				createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
				createdobject.gameObject.transform.localPosition = new Vector3 (createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, -50);
				Vector3 forward = createdobject.transform.TransformDirection (Vector3.forward * 100);
				if (Physics.Raycast (createdobject.transform.position, forward, out hit, 100)) {
					print (hit.collider.gameObject.name);
					if (hit.collider.gameObject.name == "bowl") {
						// Hides every flavour first so that only the chosen one stays on the bowl.
						for (int i = 0; i < icecreamelements.Length; i++) {
							icecreamelements [i].SetActive (false);
						}
						if (!icecreamhelp.activeInHierarchy) {
							icecreamhelp.SetActive (true);
							iTween.MoveFrom (icecreamhelp.gameObject, iTween.Hash ("y", icecreamhelp.transform.position.y - 0.1f,"time",0.8,"loopType",iTween.LoopType.pingPong,"easeType",iTween.EaseType.linear));
						}
						icecreamelements [num].SetActive (true);
						icecreamelements [num].gameObject.transform.localPosition = new Vector3 (uppos [num].x, uppos [num].y, 0);
						placednum = num;
						icecreamcreated = true;
						// Clearing createdobject ends the drag, so the mouse-up branch does not
						// hide the placed flavour.
						createdobject = null;
						print ("ok fine1");
						GetComponent<AudioSource>().clip = selectsound;
						GetComponent<AudioSource>().Play ();
					}
				}

			}
		}
		// Releasing before the piece reaches the bowl hides the dragged copy.
		if (Input.GetMouseButtonUp (0)) {
			if (createdobject != null) {
				createdobject.SetActive (false);
				createdobject = null;
			}
		}
	}
	public void IceCreamClicked(){
		// Does nothing until a flavour has been dropped in the bowl, and serves it only once.
		if (icecreamcreated) {
			icecreamcreated = false;
			icecreamhelp.SetActive (false);
			icecreamelements [placednum].SetActive (false);
			bowlmain.gameObject.GetComponent<Image> ().sprite = icecreamsprites[placednum];
			// Resizes the bowl to the sprite's pixel rectangle.
			bowlmain.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (icecreamsprites[placednum].rect.width, icecreamsprites[placednum].rect.height);
			StartCoroutine ("MakeChild");
		}
	}
	IEnumerator MakeChild(){
		// Reparents the bowl under plate 2 of Level3 and moves it to local position (0, 62) there.
		bowlmain.transform.parent = mainobj.GetComponent<Level3> ().plates [2].transform;
		iTween.MoveTo (bowlmain.gameObject, iTween.Hash ("x", 0,"y",62,"islocal",true));
		iTween.MoveTo (gameObject, iTween.Hash ("x", 20));
		GetComponent<AudioSource>().clip = shinesound;
		GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (0.5f);
		Instantiate (mainobj.GetComponent<Level3> ().completeeffect1, mainobj.GetComponent<Level3> ().plates [2].transform.position, Quaternion.identity);
		mainobj.GetComponent<Level3> ().IceCreamCompleted ();
		yield return new WaitForSeconds (0.5f);
		// Destroys this object one second after the serve starts.
		Destroy (gameObject);
	}
	void CheckLocks(){
		// Fixed at four, so downobjs needs at least four entries, each with its lock overlay as
		// child 0.
		for (int i = 0;i < 4; i++) {
			if (PlayerPrefs.GetInt ("IceCream" + i)==1) {
				downobjs [i].transform.GetChild (0).transform.gameObject.SetActive (false);
				print ("its unlocked");
			} else {
				downobjs [i].transform.GetChild (0).transform.gameObject.SetActive(true);
				print ("turn lock button");
			}
		}
	}
	public void UnLockElement(){
		PlayerPrefs.SetInt ("IceCream" + num, 1);
		CheckLocks ();
	}
}
