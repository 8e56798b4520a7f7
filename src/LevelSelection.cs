/*
 * Drives a level-select screen in Unity. On start it reads the unlocked level count from
 * PlayerPrefs, reveals the level buttons up to that count, may animate love from the previous
 * button to the newest one, and then starts looping background tweens. UI buttons call
 * LevelSelectionActions, which plays a click sound and, 0.5 s later, switches between the
 * settings, store and level panels or loads a scene. ShowLevelImage loads the scene for a picked
 * level. The static fields level, currentlevel and soundon keep their values across scene loads,
 * so they still hold what was set earlier when this scene opens again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Prime31;

public class LevelSelection : MonoBehaviour
{


	public AudioClip buttonsound, selectsound;
	public GameObject levelselectionobj, settingsobj, storeobj;
	public GameObject[] movingobjs;
	public GameObject[] movingdest;
	public GameObject[] levels;
	public GameObject vh;
	public Sprite[] cars;
	public GameObject[] storeobjs;
	public GameObject[] settingobjs;
	public string levelname;
	public GameObject soundobj;
	public Sprite son,soff;
	public GameObject love;
	public Sprite[] limg;
	/// <summary>
	/// Static, so it keeps its value across scene loads. Start uses it as its loop bound before
	/// resetting it to LevelsUnlocked, and ShowLevelImage lowers it to the picked level.
	/// </summary>
	public static int level=1;
	/// <summary>
	/// Static toggle read by CheckSound. It drives AudioListener.volume, which is global, so muting
	/// here mutes every scene.
	/// </summary>
	public static bool  soundon=true;
	bool onpress;
	/// <summary>
	/// ydiff is the pointer's vertical move since the last frame, inity is the pointer y from that
	/// frame, and offset is the distance vh moves each frame.
	/// </summary>
	float ydiff, inity, offset=0.001f;
	/// <summary>
	/// Level number last picked in ShowLevelImage. Start compares it with the unlocked count to
	/// decide whether to play the unlock animation.
	/// </summary>
	public static int currentlevel=1;

	IEnumerator Start ()
	{
		// GetInt returns 0 for a missing key, so on first run both counters start at 1.
		if (PlayerPrefs.GetInt ("ttlevels") <= 0) {
			PlayerPrefs.SetInt ("ttlevels", 1);
			PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		}

		ShowLevelSelection ();

		 CheckSound ();
		// Styles finished levels: a finished button has its Image off, child 0 on and child 1 off.
		// With level 1 and LevelsUnlocked 3, the pass for i 0 sets level to 2 and styles
		// levels[0]. The pass for i 1 styles levels[1], and the loop ends because 2 is not below
		// 2.
		for (int i = 0; i < level; i++) {
			if (level == 1) {
				levels [i].gameObject.SetActive (true);
				levels [i].gameObject.transform.GetChild (0).gameObject.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("LevelsUnlocked") > 1) {
				level = PlayerPrefs.GetInt ("LevelsUnlocked") - 1;
				if (level < PlayerPrefs.GetInt ("LevelsUnlocked")) {
					levels [i].gameObject.SetActive (true);
					levels [i].gameObject.GetComponent<Image> ().enabled = false;
					levels [i].gameObject.transform.GetChild (0).gameObject.SetActive (true);
					levels [i].gameObject.transform.GetChild (1).gameObject.SetActive (false);

				}
			}
			if (level < PlayerPrefs.GetInt ("LevelsUnlocked")) {
				levels [i].gameObject.SetActive (true);
				levels [i].gameObject.GetComponent<Image> ().enabled = false;
				levels [i].gameObject.transform.GetChild (0).gameObject.SetActive (true);
				levels [i].gameObject.transform.GetChild (1).gameObject.SetActive (false);
			}
		
		}
		// From here level is the unlocked count, so levels[level-1] is the newest unlocked button
		// and levels[level-2] is the one before it.
		level = PlayerPrefs.GetInt ("LevelsUnlocked");
		print (level);
		print (currentlevel);
		if(!levels[level-1].activeInHierarchy){
			// When the last picked level is at least the one before the newest, love is placed on
			// the newest button and tweened in from the previous button. After one second that
			// button is shown with child 0 hidden. Otherwise the button is shown at once.
			if(currentlevel>=level-1){
				love.gameObject.SetActive(true);
				love.gameObject.transform.position=levels[level-1].transform.position;
				iTween.MoveFrom(love,iTween.Hash("x",levels[level-2].transform.position.x,"y",levels[level-2].transform.position.y));
				yield return new WaitForSeconds(1);
				levels[level-1].gameObject.SetActive (true);
				levels[level-1].gameObject.transform.GetChild (0).gameObject.SetActive (false);
				love.gameObject.SetActive(false);
			}else{
				levels[level-1].gameObject.SetActive (true);
				levels[level-1].gameObject.transform.GetChild (0).gameObject.SetActive (false);
			}

		}

		// Background tweens loop forever in local space over 30, 60 or 90 seconds. Objects 6 and 9
		// reuse destination 4 and object 7 reuses destination 5, with delays of 4, 9 and 7
		// seconds. movingobjs needs at least 10 entries and movingdest at least 9.
		yield return new WaitForSeconds (1);
		iTween.MoveTo(movingobjs[0],iTween.Hash("x",movingdest[0].transform.localPosition.x,"y",movingdest[0].transform.localPosition.y,"islocal",true,"time",60,"looptype",iTween.LoopType.loop));
		iTween.MoveTo(movingobjs[1],iTween.Hash("x",movingdest[1].transform.localPosition.x,"y",movingdest[1].transform.localPosition.y,"islocal",true,"time",60,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.easeInBack));
		iTween.MoveTo(movingobjs[2],iTween.Hash("x",movingdest[2].transform.localPosition.x,"y",movingdest[2].transform.localPosition.y,"islocal",true,"time",90,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[3],iTween.Hash("x",movingdest[3].transform.localPosition.x,"y",movingdest[3].transform.localPosition.y,"islocal",true,"time",90,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[4],iTween.Hash("x",movingdest[4].transform.localPosition.x,"y",movingdest[4].transform.localPosition.y,"islocal",true,"time",30,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[6],iTween.Hash("x",movingdest[4].transform.localPosition.x,"y",movingdest[4].transform.localPosition.y,"islocal",true,"time",30,"delay",4,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[9],iTween.Hash("x",movingdest[4].transform.localPosition.x,"y",movingdest[4].transform.localPosition.y,"islocal",true,"time",30,"delay",9,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[5],iTween.Hash("x",movingdest[5].transform.localPosition.x,"y",movingdest[5].transform.localPosition.y,"islocal",true,"time",60,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[7],iTween.Hash("x",movingdest[5].transform.localPosition.x,"y",movingdest[5].transform.localPosition.y,"islocal",true,"time",60,"delay",7,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(movingobjs[8],iTween.Hash("x",movingdest[8].transform.localPosition.x,"y",movingdest[8].transform.localPosition.y,"islocal",true,"time",60,"delay",13,"looptype",iTween.LoopType.loop,"easeType",iTween.EaseType.linear));


	}

	/// <summary>
	/// Drag-to-scroll for vh while it is active. While the button is held, vh moves each frame by
	/// 1% of the pointer's vertical pixel move; after release the step shrinks by 5% a frame. A 20
	/// pixel move gives 0.2 units, and 14 frames after release the step is near 0.1.
	/// </summary>
	void Update ()
	{
		if (vh.gameObject.activeInHierarchy) {
			if (Input.GetMouseButtonDown (0)) {
				onpress = true;
				inity = Input.mousePosition.y;
			}
			if (Input.GetMouseButtonUp (0)) {
				onpress = false;
			}


			if (onpress) {
				ydiff = Input.mousePosition.y - inity;
				inity = Input.mousePosition.y;
				offset = ydiff * 0.01f;
			} else {
				offset = offset * 0.95f;
			}
			vh.transform.Translate (0, offset, 0);
			// Clamps local y to the range -300 to 0 and resets x to 0, keeping z.
			if (vh.transform.localPosition.y >= 0) {
				vh.transform.localPosition = new Vector3 (0, 0, vh.transform.localPosition.z);

			}
			if (vh.transform.localPosition.y <= -300) {
				vh.transform.localPosition = new Vector3 (0, -300, vh.transform.localPosition.z);

			}
		}

	}



	public void LevelSelectionActions (string 
	                                  
	              name1)
	{
		// The clicked button comes from the EventSystem selection, so this handler expects UI
		// Button clicks. The button scales in from 80% over 0.5 s.
		GameObject bn = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom (bn.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f));

		if (name1 == "Settings") {
			PlayButtonSound ();
			// Invoke takes the method name as a string, so renaming ShowSettingsPage,
			// ShowStorePage, Home or ShowLevelSelection breaks these delayed calls. The delay
			// equals the 0.5 s button tween.
			Invoke ("ShowSettingsPage", 0.5f);

		}
		if (name1 == "Store") {
			PlayButtonSound ();
			Invoke ("ShowStorePage", 0.5f);

		}
		if (name1 == "Home") {
			PlayButtonSound ();
			Invoke ("Home", 0.5f);
			
		}
		
		if (name1 == "LevelSelection") {
			PlayButtonSound ();
			Invoke ("ShowLevelSelection", 0.5f);
		}
		
		// Sound toggles at once with no delay, and the click sound plays before CheckSound may set
		// the volume to 0.
		if (name1 == "Sound") {
			PlayButtonSound ();
			soundon=!soundon;
			CheckSound();
			print("sound");
		}
		if (name1 == "Moregames") {
			PlayButtonSound ();
			BribeviaMoreGames.mee.ShowMoreGames ();
			print("moregames");
		}
		// Purchases play no click sound and pass the first or second entry of skus to the Prime31
		// GoogleIAB plugin.
		if(name1=="Buy1"){
			GoogleIAB.purchaseProduct (GirlGameConfigs.mee.skus [0]);
		}
		if(name1=="Buy2"){
			GoogleIAB.purchaseProduct (GirlGameConfigs.mee.skus [1]);
		}



	}

	/// <summary>
	/// Only a num from 1 to the current level matches the loop, so other numbers do nothing. For
	/// num 4 the scene name is Level4, level and currentlevel become 4, and the scene loads 0.5 s
	/// later. Meanwhile the button switches to its finished style and child 0 scales in from zero.
	/// Because level is lowered here, a later call in the same scene accepts only num up to that
	/// value.
	/// </summary>
	public  void ShowLevelImage (int num)
	{
		for (int i=0; i<level; i++) {
			if(i==num-1){
				print(i);
				levelname = "Level" + (i+1);
				PlaySelectSound ();
				level=i+1;
				currentlevel=i+1;
				Invoke("OpenLevel", 0.5f);

				levels [i].gameObject.GetComponent<Image> ().enabled = false;
				levels [i].gameObject.transform.GetChild (0).gameObject.SetActive (true);
				iTween.ScaleFrom(levels[i].gameObject.transform.GetChild (0).gameObject,iTween.Hash("x",0,"y",0));
				
				levels [i].gameObject.transform.GetChild (1).gameObject.SetActive (false);


			}

		}
	
	}
	void OpenLevel(){
		SceneManager.LoadScene (levelname);
	}

	/// <summary>
	/// Each of the three page methods shows one of the settings, store and level panels and hides
	/// the other two. It then calls showRotationAds on GirlGameConfigs.mee when that object exists.
	/// </summary>
	void ShowSettingsPage ()
	{
		settingsobj.SetActive (true);
		storeobj.SetActive (false);
		levelselectionobj.SetActive (false);
		// The coroutine is started by its name as a string, so the names SettingsTween and
		// StoreTween must stay as they are.
		StartCoroutine ("SettingsTween");
		if(GirlGameConfigs.mee){
			GirlGameConfigs.mee.showRotationAds (1, AdsPageType.BlankPage, false);
		}
	}
	void ShowStorePage ()
	{
		settingsobj.SetActive (false);
		storeobj.SetActive (true);
		levelselectionobj.SetActive (false);
		StartCoroutine ("StoreTween");
		if(GirlGameConfigs.mee){
			GirlGameConfigs.mee.showRotationAds (1, AdsPageType.BlankPage, false);
		}
	}

	void Home ()
	{
		SceneManager.LoadScene ("Menu");
	}

	void ShowLevelSelection ()
	{
		settingsobj.SetActive (false);
		storeobj.SetActive (false);
		levelselectionobj.SetActive (true);
		if(GirlGameConfigs.mee){
			GirlGameConfigs.mee.showRotationAds (1, AdsPageType.BlankPage, false);
		}
	}


	/// <summary>
	/// Staggered entrance for the store panel. All entries hide and entry 0 scales in. At 0.5 s
	/// entries 1 and 2 slide in from x -5 and 5. At 1.5 s entry 3 rises from y -5, at 1.9 s entry 4
	/// does the same, and at 2.3 s entry 5 scales in. storeobjs needs at least six entries.
	/// </summary>
	IEnumerator StoreTween ()
	{
		
		for (var i = 0; i < storeobjs.Length; i++) {
			storeobjs [i].SetActive (false);
		}
		storeobjs [0].SetActive (true);
		iTween.ScaleFrom (storeobjs [0].gameObject, iTween.Hash ("x", 0, "y", 0, "easeType", iTween.EaseType.spring));
		
		yield return new WaitForSeconds (0.5f);
		storeobjs [1].SetActive (true);
		storeobjs [2].SetActive (true);
		iTween.MoveFrom (storeobjs [1].gameObject, iTween.Hash ("x", -5, "easeType", iTween.EaseType.spring));
		iTween.MoveFrom (storeobjs [2].gameObject, iTween.Hash ("x", 5, "easeType", iTween.EaseType.spring));

		yield return new WaitForSeconds (1);
		storeobjs [3].SetActive (true);
		iTween.MoveFrom (storeobjs [3].gameObject, iTween.Hash ("y", -5, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		yield return new WaitForSeconds (0.4f);
		storeobjs [4].SetActive (true);
		iTween.MoveFrom (storeobjs [4].gameObject, iTween.Hash ("y", -5, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		
		
		yield return new WaitForSeconds (0.4f);
		
		
		storeobjs [5].SetActive (true);
		iTween.ScaleFrom (storeobjs [5].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		
	}

	/// <summary>
	/// Same staggered timeline as StoreTween, applied to settingobjs, which also needs at least six
	/// entries.
	/// </summary>
	IEnumerator SettingsTween ()
	{
		
		for (var i = 0; i < settingobjs.Length; i++) {
			settingobjs [i].SetActive (false);
		}
		settingobjs [0].SetActive (true);
		iTween.ScaleFrom (settingobjs [0].gameObject, iTween.Hash ("x", 0, "y", 0, "easeType", iTween.EaseType.spring));
		
		yield return new WaitForSeconds (0.5f);
		settingobjs [1].SetActive (true);
		settingobjs [2].SetActive (true);
		iTween.MoveFrom (settingobjs [1].gameObject, iTween.Hash ("x", -5, "easeType", iTween.EaseType.spring));
		iTween.MoveFrom (settingobjs [2].gameObject, iTween.Hash ("x", 5, "easeType", iTween.EaseType.spring));
		
		
		yield return new WaitForSeconds (1);
		settingobjs [3].SetActive (true);
		iTween.MoveFrom (settingobjs [3].gameObject, iTween.Hash ("y", -5, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		yield return new WaitForSeconds (0.4f);
		settingobjs [4].SetActive (true);
		iTween.MoveFrom (settingobjs [4].gameObject, iTween.Hash ("y", -5, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		
		
		yield return new WaitForSeconds (0.4f);
		
		
		settingobjs [5].SetActive (true);
		iTween.ScaleFrom (settingobjs [5].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring));
		
		
	}

	void ShowLevelComplete ()
	{
		SceneManager.LoadScene ("LevelComplete");
	}

	public void PlayButtonSound ()
	{
		// Both sound methods share the one AudioSource on this object, so a new sound cuts off one
		// that is still playing.
		GetComponent<AudioSource> ().clip = buttonsound;
		GetComponent<AudioSource> ().Play ();
	}

	public void PlaySelectSound ()
	{
		GetComponent<AudioSource> ().clip = selectsound;
		GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Applies soundon to the global listener volume and swaps the sound button's sprite. Start
	/// calls it so the icon matches the state carried over from an earlier visit.
	/// </summary>
	void CheckSound ()
	{
		if (soundon) {

			AudioListener.volume = 1; 

			soundobj.GetComponent<Image> ().sprite = son;
		}
		if (!soundon) {
			AudioListener.volume = 0;
			soundobj.GetComponent<Image> ().sprite = soff;

		}
	}




}
