/*
 * Shows the level-complete screen. If the finished level is the highest unlocked one, it raises
 * the unlock count in PlayerPrefs, capped at 9. It then picks a random completion sprite and
 * reveals the stars and the other pieces in a timed sequence. Its buttons load the menu or the
 * level selection, or replay the current level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour {
	public AudioClip buttonsound;
	public GameObject[] starobjs;
	public GameObject stareffect;
	public AudioClip[] starsounds;
	public GameObject[] remainingobjs;
	public GameObject completeimg;
	public Sprite[] completetext;
	
	// Use this for initialization
	IEnumerator Start () {
		// The unlock advances only when the finished level is the highest unlocked one; for
		// example, finishing level 4 with LevelsUnlocked at 4 stores 5, while finishing level 9
		// gives 10, which is clamped back to 9.
		if (LevelSelection.level == PlayerPrefs.GetInt ("LevelsUnlocked")) 
		{
			PlayerPrefs.SetInt("LevelsUnlocked",LevelSelection.level+1);
			if( PlayerPrefs.GetInt ("LevelsUnlocked") >= 9)
			{
				PlayerPrefs.SetInt("LevelsUnlocked",9);
			}
			
		}
		int r = Random.Range (0, completetext.Length);
		completeimg.GetComponent<UnityEngine.UI.Image>().sprite = completetext [r];
		// Sizes the image to the chosen sprite's own rect, so sprites of different sizes are not
		// stretched.
		completeimg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (completetext [r].rect.width, completetext [r].rect.height);
		yield return new WaitForSeconds (1f);
		for (int i=0; i<starobjs.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			starobjs[i].SetActive (true);
			// starsounds needs at least as many entries as starobjs, one clip per star.
			GetComponent<AudioSource>().clip = starsounds[i];
			GetComponent<AudioSource>().Play ();
			iTween.ScaleFrom (starobjs[i], iTween.Hash ("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring)); 
			yield return new WaitForSeconds(0.1f);
			Instantiate(stareffect, starobjs[i].transform.position, Quaternion.identity);
		}
		yield return new WaitForSeconds (0.5f);
		// remainingobjs is indexed 0 to 4, so it needs at least five entries.
		remainingobjs [0].SetActive (true);
		remainingobjs [1].SetActive (true);
		iTween.MoveFrom (remainingobjs[0].gameObject, iTween.Hash ("x", -5, "easeType", iTween.EaseType.spring));
		iTween.MoveFrom (remainingobjs[1].gameObject, iTween.Hash ("x", 5, "easeType", iTween.EaseType.spring));
		if (GirlGameConfigs.mee) {
			GirlGameConfigs.mee.showRotationAds(LevelSelection.level, AdsPageType.lc, false);
		}
		yield return new WaitForSeconds (1f);
		completeimg.SetActive (true);
		iTween.ScaleFrom (completeimg.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring)); 
		remainingobjs [2].SetActive (true);
		iTween.MoveFrom (remainingobjs [2].gameObject, iTween.Hash ("y", -5, "time", 0.5, "easeType", iTween.EaseType.spring)); 
		yield return new WaitForSeconds (0.4f);
		remainingobjs [3].SetActive (true);
		iTween.ScaleFrom (remainingobjs [3].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring)); 
		yield return new WaitForSeconds (0.4f);
		remainingobjs [4].SetActive (true);
		iTween.ScaleFrom (remainingobjs [4].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5, "easeType", iTween.EaseType.spring)); 
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Same button pattern as the level: bounce the pressed button, play a sound, and act after 0.5
	/// seconds.
	/// </summary>
	public void LevelCompleteActions(string name1)
	{
		GameObject go = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom (go.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time",0.5f));
		
		if(name1 == "Home")
		{
			PlayButtonSound ();
			Invoke("Home",0.5f);
		}
		if (name1 == "Play")
		{
			PlayButtonSound ();
			Invoke("NextPage",0.5f);
		}
		if (name1 == "Replay")
		{
			PlayButtonSound ();
			Invoke("SamePage",0.5f);
		}
	}
	void Home()
	{
		SceneManager.LoadScene("Menu");
	}
	void NextPage()
	{
		SceneManager.LoadScene("LevelSelection");
	}
	void SamePage()
	{
		// Builds the scene name from the level number; for example, level 8 loads "Level8".
		SceneManager.LoadScene("Level"+LevelSelection.level);
	}
	
	public void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip = buttonsound;
		GetComponent<AudioSource>().Play ();
	}
}
