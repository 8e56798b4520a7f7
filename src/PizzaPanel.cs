/*
 * Drives the pizza-making step of Level3. Awake seeds the PlayerPrefs unlock flags on first run,
 * and MoveToCenter then slides the panel in and brings up the topping strip with lock icons. Play
 * runs in a fixed order held by two flags: drag an unlocked topping onto pizzamain (pizzacreated),
 * then tap the oven so OpenGlass, CloseGlass, Timer and ShowSmoke bake it. Once Timer brings the
 * pizza back (pizzareturned), tapping it swaps in the baked sprite and lets MakeChild hand it to
 * Level3's plate. Every sound goes through the one AudioSource on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PizzaPanel : MonoBehaviour
{
    /// <summary>
    /// Baking countdown in seconds; Timer decrements it, and OnEnable and Timer show it as mm:ss.
    /// </summary>
    public int time1 = 5;
    public AudioClip itemmoved;
    public AudioClip itemmoved1;
    public AudioClip selectsound;
    public AudioClip shinesound;
    public GameObject mainobj;
    public Vector3[] pos;
    public GameObject downstrip;
    public GameObject[] downobjs;
    public GameObject ovenobj;
    public Sprite[] ovenglass;
    public GameObject[] pizzaelements;
    public Sprite[] pizzasprites;
    public GameObject smokeobj;
    public Sprite[] smoke;
    public GameObject ovenhelp;
    public GameObject pizzamain;
    public GameObject pizzainoven;
    public Text timertext;
    public GameObject pizzahelp2;
    /// <summary>
    /// Set in Awake to the most recently awakened panel, so other scripts can reach it.
    /// </summary>
    public static PizzaPanel instance;
	public GameObject createdobject;
	/// <summary>
	/// Index of the last strip item tapped, locked or not; UnLockElement unlocks this index.
	/// </summary>
	int num;
	/// <summary>
	/// Topping index actually dropped on the pizza; later picks the baked sprite.
	/// </summary>
	int placednum;
	/// <summary>
	/// Gates the oven tap; pizzareturned below gates the final pizza tap and keeps the door open
	/// after baking.
	/// </summary>
	bool pizzacreated;
	bool pizzareturned;
	public GameObject pizzahelp;
    void Awake()
    {
        instance = this;

        // First run only, while ttPizza is absent or 0: the flag is set, and Pizza0..Pizza3 are
        // seeded with topping 0 unlocked (1) and 1 to 3 locked (0). Later runs keep whatever
        // UnLockElement saved.
        if (PlayerPrefs.GetInt("ttPizza") <= 0)
        {
            PlayerPrefs.SetInt("ttPizza", 1);
            for (int i = 0; i < 4; i++)
            {
                if (i < 1)
                {
					PlayerPrefs.SetInt("Pizza" + i, 1);
                }
                else
                {
					PlayerPrefs.SetInt("Pizza"+i, 0);
                }
            }
        }
    }

    void OnEnable()
    {
        // Integer division happens before Mathf.Floor, so time1 = 75 shows "01:15" and the default
        // 5 shows "00:05".
        timertext.text = string.Format("{0:00}:{1:00}", Mathf.Floor(time1 / 60), (time1 % 60));
        downstrip.SetActive(false);
        for (int lp = 0; lp < downobjs.Length; lp++)
        {
            // Caches each strip item's starting local position for Center to restore, so pos needs
            // at least as many entries as downobjs, and at least 4 because Center reads pos[3].
            pos[lp] = downobjs[lp].transform.localPosition;
        }
        foreach (Transform child in downstrip.transform)
        {
            child.gameObject.SetActive(false);
        }

    }

    IEnumerator OpenGlass()
    {
        int i = 0;
        // Steps forward through the oven door frames every 0.1 s, resizing the image to each
        // sprite.
        while (i < ovenglass.Length)
        {
            yield return new WaitForSeconds(0.1f);
            ovenobj.GetComponent<Image>().sprite = ovenglass[i];
            ovenobj.GetComponent<RectTransform>().sizeDelta = new Vector2(ovenglass[i].rect.width, ovenglass[i].rect.height);
            i++;
        }
        // On the first opening, with the pizza going in, the door closes again and that starts the
        // bake; after the bake pizzareturned is set and the door stays open.
        if (!pizzareturned)
            StartCoroutine("CloseGlass");
    }



    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 1000))
            {
				// Every strip item hit sets num, even a locked one. Only items whose Pizza pref is
				// 1 spawn a draggable topping; locked ones ask the shared config to show an ad
				// instead.
				for (int lp = 0; lp < downobjs.Length; lp++) {
					if (hit.collider.gameObject == downobjs [lp]) {
						pizzahelp2.SetActive (false);
						num = lp;
						if (PlayerPrefs.GetInt ("Pizza" + lp) == 1) {
							pizzaelements [lp].gameObject.SetActive (true);
							createdobject = pizzaelements [lp];
							GetComponent<AudioSource> ().clip = selectsound;
							GetComponent<AudioSource> ().Play ();
						}else{
							GirlGameConfigs.mee.ShowAd(string.Empty);
							print ("need to show video");
						}
					}
				}
                // The oven responds only after a topping is on the pizza. Its collider and all
                // strip colliders are then disabled, so neither the bake nor a new topping can
                // start again.
                if (pizzacreated)
                {
                    if (hit.collider.gameObject.name == "oven")
                    {
                        ovenhelp.SetActive(false);
                        StartCoroutine("OpenGlass");
                        iTween.MoveTo(pizzamain.gameObject, iTween.Hash("x", pizzainoven.transform.position.x, "y", pizzainoven.transform.position.y, "delay", 0.5f));
                        iTween.ScaleTo(pizzamain.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "delay", 1f));
                        GetComponent<AudioSource>().clip = itemmoved1; GetComponent<AudioSource>().Play();
                        hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                        for (int lp = 0; lp < downobjs.Length; lp++)
                        {
                            downobjs[lp].GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }
                if (pizzareturned)
                {
                    if (hit.collider.gameObject.name == "pizzamain")
                    {
                        // Tap on the baked pizza: hides the raw topping piece and hands off to
                        // MakeChild.
                        pizzaelements[placednum].SetActive(false);
                        GetComponent<AudioSource>().clip = selectsound; GetComponent<AudioSource>().Play();
                        pizzahelp.SetActive(false);
                        // The baked sprite is chosen by placednum, the topping on the pizza, so
                        // pizzasprites must line up index for index with downobjs.
                        pizzamain.gameObject.GetComponent<Image>().sprite = pizzasprites[placednum];
                        pizzamain.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(pizzasprites[placednum].rect.width, pizzasprites[placednum].rect.height);
                        StartCoroutine("MakeChild");
                    }
                }

            }
        }
        if (Input.GetMouseButton(0))
        {
            if (createdobject != null)
            {
                RaycastHit hit;

                // Follows the pointer at local z -50, keeping the piece in front of the panel
                // while it is dragged.
                createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

                createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, -50);
                //create a raycast checking if this can place on build area or not.
                Vector3 fwd = createdobject.transform.TransformDirection(Vector3.forward * 100);
                if (Physics.Raycast(createdobject.transform.position, fwd, out hit, 100))
                {
                    print(hit.collider.gameObject.name);

                    // Dropping on pizzamain leaves only topping num active, snapped to pizzamain's
                    // local x at y 5, so a second drop replaces the first. createdobject is
                    // cleared so the release below does not hide it.
                    if (hit.collider.gameObject.name == "pizzamain")
                    {
                        for (int lp = 0; lp < pizzaelements.Length; lp++)
                        {
                            pizzaelements[lp].SetActive(false);
                        }
                        pizzaelements[num].SetActive(true);
                        pizzaelements[num].gameObject.transform.localPosition = new Vector3(hit.collider.gameObject.transform.localPosition.x, 5, 0);
                        placednum = num;
                        pizzacreated = true;
                        Invoke("ShowOvenhelp", 1);
						createdobject = null;
						print ("ok fine1");
                    }

                }
            }
        }
        // Releasing without reaching the pizza hides the piece; it must be picked again from the
        // strip.
        if (Input.GetMouseButtonUp(0))
        {
			if (createdobject != null) {
				createdobject.SetActive (false);
				createdobject = null;
			}
        }

    }

    void ShowOvenhelp()
    {
        ovenhelp.SetActive(true);
        iTween.MoveFrom(ovenhelp.gameObject, iTween.Hash("x", ovenhelp.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
    }
    void ShowPizzahelp()
    {
        pizzahelp.SetActive(true);
        iTween.MoveFrom(pizzahelp.gameObject, iTween.Hash("x", pizzahelp.transform.position.x - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
    }
    /// <summary>
    /// After 1 s plays the smoke frames 0.1 s apart, then restarts itself, so the smoke repeats
    /// while this object stays active.
    /// </summary>
    IEnumerator ShowSmoke()
    {
        yield return new WaitForSeconds(1);
        int i = 0;
        while (i < smoke.Length)
        {
            yield return new WaitForSeconds(0.1f);
            smokeobj.SetActive(true);
            smokeobj.GetComponent<Image>().sprite = smoke[i];
            smokeobj.GetComponent<RectTransform>().sizeDelta = new Vector2(smoke[i].rect.width, smoke[i].rect.height);
            i++;
        }
        StartCoroutine("ShowSmoke");
    }

    /// <summary>
    /// Plays the door frames in reverse after 1 s, then starts the one-second Timer ticks and the
    /// smoke loop.
    /// </summary>
    IEnumerator CloseGlass()
    {
        yield return new WaitForSeconds(1);
        int i = ovenglass.Length - 1;
        while (i >= 0)
        {
            yield return new WaitForSeconds(0.1f);
            ovenobj.GetComponent<Image>().sprite = ovenglass[i];
            ovenobj.GetComponent<RectTransform>().sizeDelta = new Vector2(ovenglass[i].rect.width, ovenglass[i].rect.height);
            i--;
        }
        InvokeRepeating("Timer", 1, 1);
        StartCoroutine("ShowSmoke");
    }
    void Timer()
    {
        // Decrements, then tests: with time1 = 5 the ticks show 4, 3, 2 and 1, and the tick that
        // reaches 0 ends the bake. pizzareturned is set before OpenGlass finishes its first 0.1 s
        // wait, so that opening does not close the door again.
        if ((time1 = time1 - 1) >= 0)
        {
            ovenhelp.SetActive(false);
            if (time1 <= 0)
            {
				time1 = 0;
                CancelInvoke("Timer");
                StartCoroutine("OpenGlass");
                // Brings the pizza back to local (0, -45) at full scale, and the tap hint appears
                // 1 s later.
                iTween.MoveTo(pizzamain.gameObject, iTween.Hash("x", 0, "y", -45, "islocal", true, "delay", 0.5f));
                iTween.ScaleTo(pizzamain.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 1f));
				GetComponent<AudioSource> ().clip = shinesound; GetComponent<AudioSource> ().Play ();
				pizzareturned = true;
				Invoke ("ShowPizzahelp",1);
            }

            timertext.text = string.Format("{0:00}:{1:00}", Mathf.Floor(time1 / 60), (time1 % 60));

        }
    }


    public void MoveToCenter()
    {
        StartCoroutine("Center");
    }

    /// <summary>
    /// Entry sequence: slides in from x = -20 and shows Level3's help bubble for 3 s. Then it shows
    /// the strip, applies the lock icons and brings the items in 0.1 s apart, each sliding from
    /// pos[3].x, and finally loops the pizzahelp2 hint toward local (120, 84).
    /// </summary>
    IEnumerator Center()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("x", -20));
        yield return new WaitForSeconds(1.0f);
        Level3.instance.helpimg.SetActive(true);
        Level3.instance.helpimg.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "Oven looks hot and ready";
        iTween.ScaleFrom(Level3.instance.helpimg, iTween.Hash("x", 0, "y", 0));
        Level3.instance.PlayImagination();
        yield return new WaitForSeconds(3.0f);
        Level3.instance.helpimg.SetActive(false);
        downstrip.SetActive(true);
        iTween.ScaleFrom(downstrip, iTween.Hash("x", 0, "y", 0));
        CheckLocks();
        yield return new WaitForSeconds(1);
        int i = 0;
        while (i < downobjs.Length)
        {
            yield return new WaitForSeconds(0.1f);
			GetComponent<AudioSource> ().clip = shinesound;
			GetComponent<AudioSource> ().Play ();
            downobjs[i].gameObject.SetActive(true);
            downobjs[i].transform.localPosition = pos[i];
            iTween.MoveFrom(downobjs[i], iTween.Hash("x", pos[3].x, "time", 0.1, "islocal", true));
            i++;
        }
        pizzahelp2.SetActive(true);
        iTween.MoveTo(pizzahelp2, iTween.Hash("x", 120, "y", 84,"islocal",true,"loopType",iTween.LoopType.loop));

    }
    /// <summary>
    /// Moves the finished pizza onto Level3's plates[1] with its collider disabled. After 0.5 s it
    /// spawns the completion effect there, deactivates this panel and reports PizzaCompleted to
    /// Level3.
    /// </summary>
    IEnumerator MakeChild()
    {
		pizzahelp.SetActive (false);
        pizzamain.transform.parent = mainobj.GetComponent<Level3>().plates[1].transform;
        pizzamain.GetComponent<BoxCollider>().enabled = false;
        iTween.MoveTo(pizzamain.gameObject, iTween.Hash("x", 0, "y", 20, "islocal", true));
		GetComponent<AudioSource>().clip = itemmoved;
		GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("x", 20));
        Instantiate(mainobj.GetComponent<Level3>().completeeffect1, mainobj.GetComponent<Level3>().plates[1].transform.position, Quaternion.identity);
		pizzahelp.SetActive (false);
        gameObject.SetActive(false);
        mainobj.GetComponent<Level3>().PizzaCompleted();
    }

    /// <summary>
    /// Child 0 of each strip item acts as a lock icon, shown for every index 0..3 whose Pizza pref
    /// is not 1; downobjs needs at least four entries.
    /// </summary>
    void CheckLocks()
    {
        for (int a = 0; a < 4; a++)
        {
			if (PlayerPrefs.GetInt ("Pizza" + a) == 1) {
				downobjs [a].transform.GetChild (0).transform.gameObject.SetActive (false);
				print ("its unlocked");
			} else {
				downobjs [a].transform.GetChild (0).transform.gameObject.SetActive (true);
				print ("turn lock button");
			}
        }
    }
	/// <summary>
	/// Saves index num, the last strip item tapped, as unlocked and refreshes the lock icons.
	/// </summary>
	public void UnLockElement(){
		PlayerPrefs.SetInt ("Pizza" + num, 1);
		CheckLocks ();
	}
}
