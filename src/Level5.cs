/*
 * Drives this level's flow: an intro, then choosing a background from the down strip, then picking
 * the boy or girl figure and pressing Snap to start BoyPuzzle with that background. boyclicked and
 * girlclicked record which figures were chosen. BoyPuzzle reads them through Done and then calls
 * BoyFinished, which either guides the player to the other figure or, once both are chosen, plays
 * the final effect and loads the LevelComplete scene. One AudioSource on this object plays every
 * sound.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class Level5 : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it refers to whichever Level5 woke last.
    /// </summary>
    public static Level5 ins;
    public GameObject ngirl,boy,girl;
    public GameObject girltext,helptext1,helptext2;
    public AudioClip selectsound,buttonsound,shinesound,taskcompletesound,itemmovedsound;

    public GameObject puzzles;
    public  int no;
    public  Sprite[] upimg;
    public GameObject sidebg,bg,finaleffect;
    public  Sprite[] bgs;
    public GameObject cam,helparrow1,helparrow2,helparrow3,camhelp;

    bool colorcomp;
    public GameObject[] sideobjs;
    public GameObject downstrip;
    public GameObject[] downobjs;
    int totaldownelements;
    int finaldownelements;
    /// <summary>
    /// Starting local positions of downobjs, saved in Awake; it must hold at least downobjs.Length
    /// entries, and Check puts each item back at these spots.
    /// </summary>
    public Vector3[] pos;
    public GameObject done;
    bool snapclicked;
    public bool boyclicked, girlclicked;

    public GameObject home,pause,pausepage;
	// Use this for initialization
	void Awake () 
    {
        ins = this;
        cam.SetActive(false);
        sidebg.SetActive(false);

        for (int i = 0; i < downobjs.Length; i++)
        {
            pos[i] = downobjs[i].transform.localPosition;
        }

        for (int i = 0; i < sideobjs.Length; i++)
        {
            sideobjs[i].SetActive(false);
        }
        
        foreach (Transform child in downstrip.transform)
        {
            child.gameObject.SetActive(false);
        }
        iTween.MoveTo(downstrip, iTween.Hash("x", -50,"time",0.01));
        done.SetActive(false);


        ngirl.SetActive(false);
        girltext.SetActive(false);

        helptext1.SetActive(false);
	}
	/// <summary>
	/// Intro sequence: the girl text shows for 4 s, then the three side objects slide in 0.2 s
	/// apart (sideobjs needs at least three), and 1 s later the first help arrow and the pause and
	/// home buttons appear.
	/// </summary>
	IEnumerator Start () 
    {

        if (GirlGameConfigs.mee)
        {
            GirlGameConfigs.mee.showRotationAds(5, AdsPageType.ingame, false);
        }
        yield return new WaitForSeconds(0.1f);
      girltext.SetActive(true);
      
        ngirl.SetActive(true);
        iTween.ScaleFrom(girltext, iTween.Hash("x", 0, "y", 0));
        yield return new WaitForSeconds(4);
        girltext.SetActive(false);
        ngirl.SetActive(false);

        for (int i = 0; i < sideobjs.Length; i++)
        {
            sideobjs[i].SetActive(true );
        }
        iTween.MoveFrom(sideobjs[0], iTween.Hash("x", -20,"time",0.5f));
        iTween.MoveFrom(sideobjs[1], iTween.Hash("x", -20, "time", 0.5f,"delay",0.2f));
        iTween.MoveFrom(sideobjs[2], iTween.Hash("x", -20, "time", 0.5f,"delay",0.4f));

        yield return new WaitForSeconds(1);
        helptext1.SetActive(true);

        iTween.ScaleFrom(helptext1, iTween.Hash("x", 0, "y", 0));
        helparrow1.gameObject.SetActive(true);
        // MoveFrom with pingPong makes the arrow bob back and forth between 0.1 left of its spot
        // and the spot itself.
        iTween.MoveFrom(helparrow1.gameObject, iTween.Hash("x", helparrow1.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));

        pause.gameObject.SetActive(true);
        home.gameObject.SetActive(true);

        iTween.MoveFrom(pause, iTween.Hash("y", 20));
        iTween.MoveFrom(home, iTween.Hash("y", 20));
	}
	 
    /// <summary>
    /// Clears all hints, runs Check to bring in the down strip, and places sidebg at world x 20
    /// before tweening it to local x 120 after a 0.8 s delay.
    /// </summary>
    public void BGButtonClicked()
      {
        PlayButtonSound();
          helparrow1. SetActive(false);
		  helparrow2.SetActive(false);
            helparrow3.SetActive(false);
            camhelp.SetActive(false);
          helptext1.SetActive(false);
          StartCoroutine("Check");
          downstrip.gameObject.SetActive(true);
        sidebg.SetActive(true );
        sidebg.transform.position = new Vector3(20, sidebg.transform.position.y, sidebg.transform.position.z);
        iTween.MoveTo(sidebg, iTween.Hash("x", 120,"islocal",true,"time",0.5f,"delay",0.8f));
    }


    IEnumerator Check()
    {
        // An x of exactly 0 means the strip is already open: it slides out, is emptied, is reset
        // to -50, and comes back in so the items can replay their entrance.
        if (downstrip.transform.position.x == 0)
        {
            iTween.MoveTo(downstrip, iTween.Hash("x", 20,"time",0.5f));
            yield return new WaitForSeconds(0.5f);
            foreach (Transform child in downstrip.transform)
            {
                child.gameObject.SetActive(false);
            }
            downstrip.transform.position = new Vector3(-50, downstrip.transform.position.y, 0);
            iTween.MoveTo(downstrip, iTween.Hash("x", 0,"time",0.5f));
        }
        else
        {
            iTween.MoveTo(downstrip, iTween.Hash("x", 0));
        }

        yield return new WaitForSeconds(1f);
        // Each item appears 0.1 s after the last, is put back at its saved spot, and flies in from
        // pos[3].x, so downobjs needs at least four entries.
        for (int i = 0; i < downobjs.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            downobjs[i].gameObject.SetActive(true);
            downobjs[i].transform.localPosition = pos[i];
            iTween.MoveFrom(downobjs[i], iTween.Hash("x", pos[3].x , "time", 0.1, "islocal", true));

        }
    }
    /// <summary>
    /// bg is the background number that is later passed to the puzzle; it must be less than
    /// bgs.Length and less than upimg.Length.
    /// </summary>
    public void BGActions(int bg)
    {
        PlaySelectSound();
        for (int i = 0; i < bgs.Length; i++)
        {
            if (i == bg)
            {
                no = i;
                sidebg.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = upimg[i];

                done.SetActive(true);
            }
        }
    }
	void Update () 
    {
	
	}

    public void Done()
    {
        PlayButtonSound();

        StartCoroutine("ColorCompleted");
        print("done");

    }
    /// <summary>
    /// Both panels slide away, and after 0.5 s a hint appears: helparrow2 if the boy has not been
    /// chosen, helparrow3 if he has. The strip is turned off 0.5 s later, and that is what lets
    /// BoyClicked and GirlClicked act.
    /// </summary>
    IEnumerator ColorCompleted()
    {
        iTween.MoveTo(sidebg, iTween.Hash("x", 10));

        iTween.MoveTo(downstrip, iTween.Hash("x", -20));
        done.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        colorcomp = true;
        if (!boyclicked)
        {
            helptext2.SetActive(true);
            iTween.ScaleFrom(helptext2, iTween.Hash("x", 0, "y", 0));
            helparrow2.SetActive(true);
            iTween.MoveFrom(helparrow2.gameObject, iTween.Hash("x", helparrow2.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
        }

        if (boyclicked)
        {
            helptext2.SetActive(true);
            iTween.ScaleFrom(helptext2, iTween.Hash("x", 0, "y", 0));
            helparrow3.SetActive(true);
            iTween.MoveFrom(helparrow3.gameObject, iTween.Hash("x", helparrow3.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
        }

        yield return new WaitForSeconds(0.5f);
        downstrip.SetActive(false);
    }

    /// <summary>
    /// ChangeBG runs first because ArrangePuzzle, called inside Movemainobj or MoveGirlObj, reads
    /// bgno. Whichever figure is active picks the puzzle, and both are hidden afterwards.
    /// </summary>
    public void Snap()
    {
        PlayButtonSound();
        puzzles.gameObject.GetComponent<BoyPuzzle>().ChangeBG(no);
        if (boy.activeInHierarchy)
        {
            puzzles.gameObject.GetComponent<BoyPuzzle>().Movemainobj();
        }

        if (girl.activeInHierarchy)
        {
            puzzles.gameObject.GetComponent<BoyPuzzle>().MoveGirlObj();
        }
        SnapEffect();
        camhelp.SetActive(false);
        snapclicked = true;
        boy.SetActive(false);
        girl.SetActive(false);
    }

    public void SnapEffect()
    {
        print("you need to keep snap effect");
    }

    /// <summary>
    /// Does nothing while the down strip is still active. The flag is set on choosing, not on
    /// finishing, which BoyFinished depends on.
    /// </summary>
    public void BoyClicked()
    {
        helptext2.SetActive(false);
        PlayButtonSound();
        if (!downstrip.activeInHierarchy)
        {
            if (!boyclicked)
            {
                boyclicked = true;
            }
               helparrow1.SetActive(false);
          helparrow2.SetActive(false);
            helparrow3.SetActive(false);
            cam.SetActive(true);
            camhelp.SetActive(true);
            iTween.MoveFrom(camhelp.gameObject, iTween.Hash("x", camhelp.transform.position.x-0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
            boy.SetActive(true);
            girl.SetActive(false);
            iTween.MoveFrom(cam, iTween.Hash("y", 20,"time",0.5f));
            iTween.MoveTo(sideobjs[0], iTween.Hash("x", -20,"time",0.5f));
            iTween.MoveTo(sideobjs[1], iTween.Hash("x", -20,"time",0.5f));
            iTween.MoveTo(sideobjs[2], iTween.Hash("x", -20,"time",0.5f));
        }
    }

    public void GirlClicked()
    {
        helptext2.SetActive(false);
        PlayButtonSound();
        if (!downstrip.activeInHierarchy)
        {
            if (!girlclicked)
            {
                girlclicked = true;
            }
               helparrow1.SetActive(false);
          helparrow2.SetActive(false);
            helparrow3.SetActive(false);
            cam.SetActive(true);
            camhelp.SetActive(true); 
            iTween.MoveFrom(cam, iTween.Hash("y", 20, "time", 0.5f));
            iTween.MoveFrom(camhelp.gameObject, iTween.Hash("x", camhelp.transform.position.x-0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
            boy.SetActive(false);
            girl.SetActive(true);
            iTween.MoveTo(sideobjs[0], iTween.Hash("x", -20, "time", 0.5f));
            iTween.MoveTo(sideobjs[1], iTween.Hash("x", -20, "time", 0.5f));
            iTween.MoveTo(sideobjs[2], iTween.Hash("x", -20, "time", 0.5f));
        }
    }

    /// <summary>
    /// Called from BoyPuzzle.Done. Choosing the boy first gives boyclicked true and girlclicked
    /// false, so the side objects return staggered to local x -265 and a hint points to the other
    /// figure. After the girl is also finished both flags are true, so the final effect plays and
    /// LevelComplete loads after 3 s.
    /// </summary>
    public void BoyFinished()
    {
        if (!boyclicked || !girlclicked)
        {
        iTween.MoveTo(sideobjs[0], iTween.Hash("x", -265,"islocal",true));
        iTween.MoveTo(sideobjs[1], iTween.Hash("x", -265, "islocal", true,"delay",0.2f));
        iTween.MoveTo(sideobjs[2], iTween.Hash("x", -265, "islocal", true, "delay", 0.4f));
        cam.SetActive(false);
        StartCoroutine("CheckNextHelp");
        }
        if (boyclicked&&girlclicked)
        {
            finaleffect.SetActive(true);
            GetComponent<AudioSource>().clip = taskcompletesound;
            GetComponent<AudioSource>().Play();
            Invoke("LevelComplete", 3);
        }
    }

    /// <summary>
    /// After 1 s, shows the arrow for whichever figure has not been chosen yet; helptext2 is shown
    /// in both cases.
    /// </summary>
    IEnumerator CheckNextHelp()
    {
        yield return new WaitForSeconds(1);
        if (!girlclicked)
        {
            helparrow3.SetActive(true);
            iTween.MoveFrom(helparrow3.gameObject, iTween.Hash("x", helparrow3.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
            helptext2.SetActive(true);
              iTween.ScaleFrom(helptext2, iTween.Hash("x", 0, "y", 0));
        }

        if (!boyclicked)
        {
            helparrow2.SetActive(true);
            iTween.MoveFrom(helparrow2.gameObject, iTween.Hash("x", helparrow2.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
            helptext2.SetActive(true);
            iTween.ScaleFrom(helptext2, iTween.Hash("x", 0, "y", 0));
        }
    }
    public void LevelActions(string name1)
     {
         // The current selected UI object is taken as the button that was pressed and is given a
         // spring bounce; any name not listed only bounces.
         GameObject button = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
         iTween.ScaleFrom(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", iTween.EaseType.spring));
        
         if (name1 == "Home")
        {
           PlayButtonSound();
           // The 0.5 s delay lets the click sound and the bounce play before the scene changes.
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
        // pausepage must carry a PausePage component.
        pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
    }

    public void LevelComplete()
    {
        SceneManager.LoadScene("LevelComplete");
    }
      
    public void PlayButtonSound()
    {

        // Every Play method swaps the clip on the same AudioSource, so a new sound cuts off the
        // one playing.
        GetComponent<AudioSource>().clip = buttonsound;
        GetComponent<AudioSource>().Play();
    }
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
    public void PlayMovedSound()
    {
        GetComponent<AudioSource>().clip = itemmovedsound;
        GetComponent<AudioSource>().Play();
    }
}
