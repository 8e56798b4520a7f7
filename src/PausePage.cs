/*
 * Runs a pause overlay whose pieces are listed in pauseobjs. Awake hides every piece and
 * deactivates this GameObject. ShowPausePage runs a coroutine that slides in the first two pieces
 * and then pops in indices 2 to 4 in turn. PauseActions takes a button name, pulses the clicked
 * button, plays a sound and, after 0.5 s, goes home, reloads the scene or hides the overlay again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class PausePage : MonoBehaviour {
	public AudioClip buttonsound;
	public GameObject[] pauseobjs;

	// Use this for initialization
	void Awake () 
	{
		HidePause();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// Coroutines run only on an active GameObject, so this object must be active before this is
	/// called.
	/// </summary>
	public void ShowPausePage()
	{
		
		StartCoroutine("ShowPause");
	}
	void HidePause()
	{
		for(int i = 0;i <pauseobjs.Length; i++)
		{
			pauseobjs[i].SetActive(false);
		}
		transform.gameObject.SetActive(false);
	}
	IEnumerator ShowPause()
	{
		pauseobjs[0].SetActive(true);
		pauseobjs[1].SetActive(true);
		iTween.MoveFrom(pauseobjs[0].gameObject, iTween.Hash("x", -5, "easeType",  iTween.EaseType.spring));
		iTween.MoveFrom(pauseobjs[1].gameObject, iTween.Hash("x", 5, "easeType",  iTween.EaseType.spring));
		yield return new WaitForSeconds(1f);
		pauseobjs[2].SetActive(true);
		iTween.ScaleFrom(pauseobjs[2].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5, "easeType",  iTween.EaseType.spring));
		yield return new WaitForSeconds(0.4f);
		pauseobjs[3].SetActive(true);
		iTween.ScaleFrom(pauseobjs[3].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5, "easeType",  iTween.EaseType.spring));
		yield return new WaitForSeconds(0.4f);
		pauseobjs[4].SetActive(true);
		iTween.ScaleFrom(pauseobjs[4].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5, "easeType",  iTween.EaseType.spring));
	}
	/// <summary>
	/// Names other than Home, Replay and Continue only pulse the button.
	/// </summary>
	public void PauseActions(string name1)
	{
		GameObject button = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType",  iTween.EaseType.spring));
		if(name1 == "Home")
		{
			PlayButtonSound();
			Invoke("Home",0.5f);
			
		}
		if(name1 == "Replay")
		{
			PlayButtonSound();
			Invoke("Replay",0.5f);
		}
		if(name1 == "Continue")
		{
			PlayButtonSound();
			Invoke("HidePause",0.5f);
		}
	}
	void Home()
	{
		SceneManager.LoadScene("Menu");
	}
	void Replay()
	{
		// Reloads the current scene by its build index.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	public void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip = buttonsound;
		GetComponent<AudioSource>().Play();
	}
}
