/*
 * Runs a drag-to-place scramble board. Start hides the hint text and Done button, scales in the
 * panels, fills totnum with 0..14, shuffles it in reshuffle and puts each alpha piece at the
 * scrampos slot its shuffled index names, then pops the pieces in. Update drives the drag: a press
 * on a piece records it in dummy and pieceno, holding it moves it and reports it to the
 * Level4Element beneath, and a release either leaves it or sends it back to its slot.
 * IncreaseTotalElements counts placements and, at nine, chains Check2 and ShowEffect through
 * Invoke to end the level, while LevelActions handles the Home, Pause and Done buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;


public class Level4 : MonoBehaviour
{
    public GameObject downtext;
    public AudioClip imaginationsound;
    public AudioClip taskcompletesound;
    public AudioClip buttonsound;
    public AudioClip selectsound;
    public GameObject finaleffect;
    /// <summary>
    /// Static, so every Level4 instance shares it; reshuffle prints it, and SetJumbleArray and
    /// GiveRandomPosition overwrite it with a word length.
    /// </summary>
    public static int scrambledword = 15;
    /// <summary>
    /// Slot order for the pieces: Start fills it with 0..14 and reshuffle permutes it, so piece k
    /// sits in slot totnum[k] and is sent back there when dropped on a wrong or empty spot.
    /// </summary>
    public int[] totnum;
    public GameObject centerpoint;
    public GameObject upobj, downobj, done, home, pause, pausepage;
    public int totalitems;
    public int[] num;
    int num1;
    public bool drag;
    public GameObject dummy;
    int pieceno;
    //drag pos
    public GameObject[] pos;
    //jumbled letters
    public GameObject[] alpha;
    IEnumerator Start()
    {
        downtext.SetActive(false);

        if (GirlGameConfigs.mee)
        {
            GirlGameConfigs.mee.showRotationAds(4, AdsPageType.ingame, false);
        }
        downobj.gameObject.SetActive(false);
        done.gameObject.SetActive(false);
        iTween.ScaleTo(upobj.gameObject, iTween.Hash("x", 1, "y", 1));
        // Fixed at 15 slots, so alpha and the first scrampos pos list need at least 15 entries for
        // reshuffle's placing loop.
        totnum = new int[15];
        for (int lp = 0; lp < totnum.Length; lp++)
        {
            totnum[lp] = lp;
        }
        yield return new WaitForSeconds(0.5f);
        downobj.gameObject.SetActive(true);
        iTween.ScaleFrom(downobj.gameObject, iTween.Hash("x", 0, "y", 0));
        yield return new WaitForSeconds(0.5f);
        reshuffle(totnum);
        // Pops the pieces in one by one, 0.05 s apart, each scaling up from zero over 0.5 s.
        for (int j = 0; j < alpha.Length; j++)
        {
            yield return new WaitForSeconds(0.05f);
            alpha[j].gameObject.SetActive(true);
            iTween.ScaleFrom(alpha[j].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
        }
    }
    void reshuffle(int[] num)
    {
        print(Level4.scrambledword);
        // Fisher–Yates shuffle: Random.Range(int, int) excludes its upper bound, so r runs from t
        // to Length - 1; at t = 0 any of the 15 slots can swap in, and at t = 14 the entry can
        // only swap with itself.
        for (int t = 0; t < totnum.Length; t++)
        {
            int tmp = totnum[t];
            int r = UnityEngine.Random.Range(t, totnum.Length);
            totnum[t] = totnum[r];
            totnum[r] = tmp;
        }
        for (int lp = 0; lp < totnum.Length; lp++)
        {

            alpha[lp].transform.position = pos[0].gameObject.GetComponent<scrampos>().pos[totnum[lp]].position;
            // Zeroes z after copying the slot position, matching the z of 0 the drag code gives a
            // moved piece.
            alpha[lp].transform.position = new Vector3(alpha[lp].transform.position.x, alpha[lp].transform.position.y, 0);
        }
    }
    public void SetJumbleArray(int length)
    {
        scrambledword = length;
        alpha = new GameObject[length];
        num = new int[length];
        // GiveRandomPosition runs 0.1 s later through Check rather than at once.
        Invoke("Check", 0.1f);
    }
    void Check()
    {
        GiveRandomPosition(alpha.Length);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            reshuffle(num);
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        // Only colliders tagged Player are picked up, and their names must be 1-based integers: a
        // piece named "3" gives pieceno 2, while int.Parse throws on any other name.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                print("ok");
                dummy = hit.collider.gameObject;
                pieceno = int.Parse(dummy.gameObject.name) - 1;
                print(pieceno);
                drag = true;
            }
        }
        RaycastHit hit1;
        if (Input.GetMouseButton(0))
        {
            if (dummy != null)
            {
                // Moves the piece to the pointer, then resets its local z to 0 so it keeps the
                // same depth inside its parent.
                dummy.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                dummy.gameObject.transform.localPosition = new Vector3(dummy.transform.localPosition.x, dummy.transform.localPosition.y, 0);
                // Casts 100 units along the piece's forward axis; on every held frame that hits,
                // the Level4Element there gets LevelImage with the piece index and object.
                Vector3 fwd = dummy.transform.TransformDirection(Vector3.forward * 100);
                if (Physics.Raycast(dummy.transform.position, fwd, out hit1, 100))
                {
                    print(hit1.collider.gameObject.name);
                    pieceno = int.Parse(dummy.gameObject.name) - 1;
                    print(pieceno);
                    hit1.collider.gameObject.GetComponent<Level4Element>().LevelImage(pieceno, dummy);
                }
            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            print(pieceno);
            // On release the piece returns to slot totnum[pieceno] over 0.1 s if it is over an
            // element whose no differs from pieceno, or over nothing; when the numbers match
            // nothing here moves it. dummy is cleared either way, so the next press starts fresh.
            if (dummy)
            {
                Vector3 fwd = dummy.transform.TransformDirection(Vector3.forward * 100);
                if (Physics.Raycast(dummy.transform.position, fwd, out hit1, 100))
                {
                    if (pieceno != hit1.collider.gameObject.GetComponent<Level4Element>().no)
                    {
                        iTween.MoveTo(dummy.gameObject, iTween.Hash("x", pos[0].GetComponent<scrampos>().pos[totnum[pieceno]].position.x, "y", pos[0].GetComponent<scrampos>().pos[totnum[pieceno]].position.y, "time", 0.1f));
                        print("wrong");
                    }
                }
                else
                {
                    iTween.MoveTo(dummy.gameObject, iTween.Hash("x", pos[0].GetComponent<scrampos>().pos[totnum[pieceno]].position.x, "y", pos[0].GetComponent<scrampos>().pos[totnum[pieceno]].position.y, "time", 0.1f));
                    print("no hit");
                }
                dummy = null;
                drag = false;

            }
        }

    }
    public void Shuffle()
    {
        StartCoroutine("MoveToCenter");
    }

    /// <summary>
    /// Places pieces in order, not shuffled: piece lp goes to slot lp of layout pos[length - 3], so
    /// a 5-letter word uses pos[2], and num is reset to 0..length-1.
    /// </summary>
    public void GiveRandomPosition(int length)
    {
        scrambledword = length;
        for (int lp = 0; lp < scrambledword; lp++)
        {
            num[lp] = lp;

            alpha[lp].transform.position = pos[scrambledword - 3].gameObject.GetComponent<scrampos>().pos[lp].position;
            alpha[lp].transform.position = new Vector3(alpha[lp].transform.position.x, alpha[lp].transform.position.y, 0);
        }
    }
    public void LevelActions(string name1)
    {
        GameObject button = EventSystem.current.currentSelectedGameObject;
        // Gives the pressed button a springy bounce from 80% scale; each action runs through
        // Invoke after 0.5 s so the click sound and bounce play before a scene loads or the pause
        // page opens.
        iTween.ScaleFrom(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
        if (name1 == "Home")
        {
            PlayButtonSound();
            Invoke("Home", 0.5f);
        }
        if (name1 == "Pause")
        {
            PlayButtonSound();
            Invoke("Pause", 0.5f);
        }
        if (name1 == "Done")
        {
            PlayButtonSound();
            Invoke("LevelComplete", 0.5f);
        }
    }
    void Home()
    {
        SceneManager.LoadScene("Menu");
    }
    public void Pause()
    {
        pausepage.SetActive(true);

        pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
    }
    public void LevelComplete()
    {
        SceneManager.LoadScene("LevelComplete");
    }

    public void IncreaseTotalElements()
    {
        // Pre-increment: the 9th call reaches 9 and starts the ending, as does any call after it.
        if (++totalitems >= 9)
        {
            downtext.SetActive(true);
            iTween.MoveFrom(downtext, iTween.Hash("x", -10, "time", 0.5));
			// All clips share this object's one AudioSource, so each new clip replaces whatever is
			// playing.
			GetComponent<AudioSource> ().clip = imaginationsound;
			GetComponent<AudioSource> ().Play ();
            Invoke("Check2", 3f);
        }
    }

    /// <summary>
    /// Second step of the ending, 3 s after the 9th item: the text slides out to x = 10 and the
    /// Done button pops in, and 0.5 s later ShowEffect hides the text, shows the final effect and
    /// plays the completion sound.
    /// </summary>
    void Check2()
    {
        iTween.MoveTo(downtext, iTween.Hash("x", 10, "time", 0.5));
        Invoke("ShowEffect", 0.5f);
        done.gameObject.SetActive(true);
        iTween.ScaleFrom(done.gameObject, iTween.Hash("x", 0, "y", 0));
    }
    void ShowEffect()
    {
        downtext.SetActive(false);
        finaleffect.SetActive(true);
		GetComponent<AudioSource> ().clip = taskcompletesound; GetComponent<AudioSource> ().Play ();
    }
	public void PlayButtonSound()
	{
		GetComponent<AudioSource> ().clip = buttonsound; GetComponent<AudioSource> ().Play ();
	}
	public void PlaySelectSound()
	{
		GetComponent<AudioSource> ().clip = selectsound; GetComponent<AudioSource> ().Play ();
	}
}
