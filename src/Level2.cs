/*
 * Runs the boy dress-up level. Awake records the strip layout, hides the UI and, on first run,
 * writes lock flags where items 0 and 2 of each of the four categories start unlocked. Start then
 * shows two intro texts and slides in the category buttons and the pause and home buttons.
 * SideObjActions picks a category (1 hair, 2 shoes, 3 jeans, 4 shirt): Check slides the strip and
 * MoveDownStrip refills it with that category's sprites. boyMakeupActions dresses the matching boy
 * layer or shows an ad for a locked item, and once all four categories have been opened it shows
 * Done, which ends the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class Level2 : MonoBehaviour {

	public static Level2 instance;

	public GameObject downtext;
	public AudioClip taskcompletesound;
	public GameObject finalefffect;
	public AudioClip itemsound,itemmoved,imaginationsound, buttonsound,selectsound;
	public GameObject[] boyobjs, sideobjs;
	public GameObject downstrip;
	public GameObject[] downobjs;
	public Sprite[] shirtdown,shoedown,jeansdown,hairdown,shirtup,shoeup,jeansup,hairup;
	public GameObject boy,done,home,pause,pausepage;

	//for animation
	public Vector3[] pos;

	/// <summary>
	/// Filled only in the first-run branch of Awake, as a 4 by 4 copy of the seeded flags.
	/// </summary>
	int[,] allindex;
	public GameObject starttext;
	/// <summary>
	/// One flag per category at index category - 1; CheckAllClicked counts these into dcount.
	/// </summary>
	public int[] allclicked;
	/// <summary>
	/// Current category, 1 to 4; it starts at 0, so the first category tap always passes the repeat
	/// check.
	/// </summary>
	public int num;
	private int selecteditem;
	public int dcount;

	void Awake () {
		instance = this;
		allindex = new int[4,4];
		for(int i=0;i<downobjs.Length;i++){
			pos [i] = downobjs [i].transform.localPosition;
		}
		iTween.ScaleFrom (boy, iTween.Hash ("x", 0, "y", 0));
		for (int i = 0; i < sideobjs.Length; i++) {
			sideobjs [i].SetActive (false);
		}
		foreach(Transform p in downstrip.transform){
			p.gameObject.SetActive (false);
		}
		// A time of 0.01 parks the strip off screen at x -50 almost at once, so the first Check
		// takes the slide-in branch.
		iTween.MoveTo (downstrip, iTween.Hash ("x", -50,"time",0.01));
		done.gameObject.SetActive (false);
		pause.gameObject.SetActive (false);
		home.gameObject.SetActive (false);
		starttext.SetActive (false);
		downtext.SetActive (false);
		// Keys join the category index and item index, for example category index 1, item 2 gives
		// BoyLock12.
		if (PlayerPrefs.GetInt ("ttttt1") <= 0) {
			PlayerPrefs.SetInt ("ttttt1", 1);
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) {
					if (j == 0 || j == 2) {
						allindex [i, j] = 1;
						PlayerPrefs.SetInt ("BoyLock"+i+j,1);
					} else {
						allindex [i, j] = 0;
						print ("i"+i+"j"+j);
						PlayerPrefs.SetInt ("BoyLock"+i+j,0);
					}
				}
			}
		}
	}
		
	// Use this for initialization
	IEnumerator Start () {
		// The ads call is made only when the config object exists.
		if (GirlGameConfigs.mee) {	
			GirlGameConfigs.mee.showRotationAds (2, AdsPageType.ingame, false);
		}		
		yield return new WaitForSeconds (1.5f);
		downtext.SetActive (true);
		iTween.ScaleFrom (downtext, iTween.Hash ("x", 0,"y",0,"time",0.5));
		GetComponent<AudioSource> ().clip = imaginationsound;
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (3f);
		downtext.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		starttext.SetActive (true);
		iTween.ScaleFrom (starttext, iTween.Hash ("x", 0,"y",0));
		GetComponent<AudioSource> ().clip = imaginationsound;
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (3f);
		iTween.ScaleTo (starttext, iTween.Hash ("x", 0,"y",0,"time",0.5));
		for (int i = 0; i < sideobjs.Length; i++) {
			sideobjs [i].SetActive (true);
		}
		// Buttons 0 and 1 enter from the left and 2 and 3 from the right, each starting 0.2 s
		// after the one before.
		iTween.MoveFrom (sideobjs [0], iTween.Hash ("x", -20, "time", 0.5f));
		iTween.MoveFrom (sideobjs [1], iTween.Hash ("x", -20, "time", 0.5f,"delay",0.2f));
		iTween.MoveFrom (sideobjs [2], iTween.Hash ("x",20, "time", 0.5f,"delay",0.4f));
		iTween.MoveFrom (sideobjs [3], iTween.Hash ("x", 20, "time", 0.5f,"delay",0.6f));
		yield return new WaitForSeconds (0.5f);
		pause.gameObject.SetActive (true);
		home.gameObject.SetActive (true);
		iTween.MoveFrom (pause, iTween.Hash ("y", 20));
		iTween.MoveFrom (home, iTween.Hash ("y", 20));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// category is 1 to 4. It is marked opened before the repeat check, so a second tap still
	/// counts toward the done button.
	/// </summary>
	public void SideObjActions(int category){
		allclicked [category - 1] = 1;
		if (num == category) {
			return;
		}
		num = category;
		PlayButtonSound ();
		StartCoroutine ("Check");
		// Done is hidden on each category change; boyMakeupActions shows it again once dcount
		// reaches 4.
		done.gameObject.SetActive (false);
		downstrip.gameObject.SetActive (true);
		StartCoroutine ("MoveDownStrip");
		CheckAllClicked ();
	}
	IEnumerator Check(){
		// An exact comparison with 0: if the strip is already on screen, it slides out to 20,
		// hides its items at 0.5 s, jumps to -50 and slides back. Otherwise it simply slides in.
		if (downstrip.transform.position.x == 0) {
			iTween.MoveTo (downstrip, iTween.Hash ("x", 20,"time",0.5f));
			yield return new WaitForSeconds (0.5f);
			foreach (Transform p in downstrip.transform) {
				p.gameObject.SetActive (false);
			}
			downstrip.transform.position = new Vector3 (-50, downstrip.transform.position.y, 0);
			iTween.MoveTo (downstrip, iTween.Hash ("x", 0,"time",0.5f));
		} else {
			GetComponent<AudioSource>().clip = itemmoved;
			GetComponent<AudioSource>().Play ();
			iTween.MoveTo (downstrip, iTween.Hash ("x", 0));
		}
	}
	IEnumerator MoveDownStrip(){
		// The one-second wait lets Check hide the old items before they are refilled.
		yield return new WaitForSeconds (1);
		CheckLocks ();
		for (int i=0; i<downobjs.Length; i++) {
			yield return new WaitForSeconds (0.1f);
			downobjs [i].gameObject.SetActive (true);
			// Each sprite array needs at least downobjs.Length entries.
			if (num == 1) {
				downobjs [i].gameObject.GetComponent<Image> ().sprite = hairdown [i];
				downobjs [i].gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (hairdown [i].rect.width, hairdown [i].rect.height);
			} if (num == 2) {
				downobjs [i].gameObject.GetComponent<Image> ().sprite = shoedown [i];
				downobjs [i].gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (shoedown [i].rect.width, shoedown [i].rect.height);
			} if (num == 3) {
				downobjs [i].gameObject.GetComponent<Image> ().sprite = jeansdown [i];
				downobjs [i].gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (jeansdown [i].rect.width, jeansdown [i].rect.height);
			} if (num == 4) {
				downobjs [i].gameObject.GetComponent<Image> ().sprite = shirtdown [i];
				downobjs [i].gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (shirtdown [i].rect.width, shirtdown [i].rect.height);
			}

			downobjs [i].transform.localPosition = pos[i];
			iTween.MoveFrom (downobjs [i], iTween.Hash ("x", pos[3].x,"time",0.1,"islocal",true));
		}
	}
	/// <summary>
	/// item is the index 0 to 3 inside the current category num. A locked item shows an ad
	/// instead of dressing the boy, but the item is still stored in selecteditem for UnLockElement.
	/// </summary>
	public void boyMakeupActions(int item){
		selecteditem = item;
		print (item);
		if (num == 1) {
			// The row in the key is num - 1, so shoes (num 2) with item 1 read BoyLock11.
			if (PlayerPrefs.GetInt ("BoyLock" + (num - 1) + item) == 1) {
				boyobjs [0].gameObject.GetComponent<Image> ().enabled = true;
				boyobjs [0].gameObject.GetComponent<Image> ().sprite = hairup [item];
				boyobjs [0].gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (hairup [item].rect.width, hairup [item].rect.height);
				// Hair item 3 gets its own anchor at (0, 183.8); the other hair items use (-0.4,
				// 213).
				if (item != 3) {
					boyobjs [0].gameObject.transform.localPosition = new Vector3 (-0.4f, 213, 0);
				} else {
					boyobjs [0].gameObject.transform.localPosition = new Vector3 (0, 183.8f, 0);
				}
			} else {
				GirlGameConfigs.mee.ShowAd (string.Empty);
				print ("need to show video");
			}
		} if (num == 2) {
			if (PlayerPrefs.GetInt ("BoyLock" + (num - 1) + item) == 1) {
				boyobjs [1].gameObject.GetComponent<Image> ().enabled = true;
				boyobjs [1].gameObject.GetComponent<Image> ().sprite = shoeup [item];
			} else {
				GirlGameConfigs.mee.ShowAd (string.Empty);
				print ("need to show video");
			}
		} if (num == 3) {
			if (PlayerPrefs.GetInt ("BoyLock" + (num - 1) + item) == 1) {
				boyobjs [2].gameObject.GetComponent<Image> ().enabled = true;
				boyobjs [2].gameObject.GetComponent<Image> ().sprite = jeansup [item];
			} else {
				GirlGameConfigs.mee.ShowAd (string.Empty);
				print ("need to show video");
			}
		} if (num == 4) {
			if (PlayerPrefs.GetInt ("BoyLock" + (num - 1) + item) == 1) {
				boyobjs [3].gameObject.GetComponent<Image> ().enabled = true;
				boyobjs [3].gameObject.GetComponent<Image> ().sprite = shirtup [item];
			} else {
				GirlGameConfigs.mee.ShowAd (string.Empty);
				print ("need to show video");
			}
		}
		// EffectOnandOff runs up to its first yield within this call, so its itemsound replaces
		// the select clip on the shared AudioSource.
		PlaySelectSound ();
		// The check uses only the count of opened categories, so it also runs after a tap on a
		// locked item.
		if (dcount >= 4) {
			done.gameObject.SetActive (true);
		}
		StartCoroutine ("EffectOnandOff");
	}
	IEnumerator EffectOnandOff(){
		// Flashes the boy layer of the current category for 0.5 s.
		boyobjs [num - 1].gameObject.GetComponent<_2dxFX_LightningBolt> ().enabled = true;
		GetComponent<AudioSource>().clip = itemsound;
		GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (0.5f);
		boyobjs [num - 1].gameObject.GetComponent<_2dxFX_LightningBolt> ().enabled = false;
	}
	public void LevelActions(string name1){
		GameObject buttonClicked = EventSystem.current.currentSelectedGameObject;
		// Bounces whichever UI object the EventSystem reports as selected, which is the button
		// that called this method.
		iTween.ScaleFrom (buttonClicked.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
		if (name1 == "Home") {
			PlayButtonSound ();
			// The 0.5 s delay lets the click sound and bounce play before the scene changes or the
			// pause page opens.
			Invoke( "Home",0.5f);
		}if (name1 == "Pause") {
			PlayButtonSound ();
			Invoke( "Pause",0.5f);
		} if (name1 == "Done") {
			// Slides every control off screen, plays the completion sound and loads the
			// LevelComplete scene 3 s later.
			finalefffect.SetActive (true);
			done.SetActive (false);
			PlayButtonSound ();
			iTween.MoveTo (sideobjs [0], iTween.Hash ("x", -20, "time", 0.5f));
			iTween.MoveTo (sideobjs [1], iTween.Hash ("x", -20, "time", 0.5));
			iTween.MoveTo (sideobjs [2], iTween.Hash ("x",20, "time", 0.5f));
			iTween.MoveTo (sideobjs [3], iTween.Hash ("x", 20, "time", 0.5f));
			iTween.MoveTo (pause, iTween.Hash ("y", 20));
			iTween.MoveTo (home, iTween.Hash ("y", 20));
			iTween.MoveTo (downstrip, iTween.Hash ("x",20, "time", 0.5f));
			GetComponent<AudioSource> ().clip = taskcompletesound;
			GetComponent<AudioSource> ().Play ();
			Invoke( "LevelComplete",3f);
		}
	}
	void Home(){
		SceneManager.LoadScene ("Menu");
	}
	public void Pause(){
		pausepage.SetActive (true);
		pausepage.gameObject.GetComponent<PausePage> ().ShowPausePage ();
	}
	public void LevelComplete(){
		SceneManager.LoadScene ("LevelComplete");
	}
	public void PlayButtonSound(){
		GetComponent<AudioSource> ().clip = buttonsound;
		GetComponent<AudioSource> ().Play ();
	}
	public void PlaySelectSound(){
		GetComponent<AudioSource> ().clip = selectsound;
		GetComponent<AudioSource> ().Play ();
	}
	void CheckLocks(){
		for (int i = 0;i < 4; i++) {
			// Reads the row of the current category, so it must run after num is set.
			if (PlayerPrefs.GetInt ("BoyLock" + (num - 1)+i)==1) {
				downobjs [i].transform.GetChild (0).transform.gameObject.SetActive (false);
				print ("its unlocked");
			} else {
				downobjs [i].transform.GetChild (0).transform.gameObject.SetActive(true);
				print ("turn lock button");
			}
		}
	}
	/// <summary>
	/// Called after a rewarded video; it unlocks the item last tapped (selecteditem) in the current
	/// category.
	/// </summary>
	public void UnLockElement(){
		// For example, jeans (num 3) with selecteditem 0 writes BoyLock20 = 1, and the strip's
		// overlays are refreshed at once.
		PlayerPrefs.SetInt ("BoyLock" + (num - 1) + selecteditem, 1);
		CheckLocks ();
	}
	void CheckAllClicked(){
		// Recounted from zero on every call, so dcount is the number of distinct categories
		// opened, from 0 to 4.
		dcount = 0;
		for(int i=0;i<4;i++){
			if (allclicked [i] == 1) {
				dcount++;
			}
		}
	}
}
