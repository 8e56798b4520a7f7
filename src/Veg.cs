/*
 * Runs the salad step of Level3. MoveToCenter slides the panel in, shows a help bubble through
 * Level3, then brings in the vegetable strip and the bowl. Each strip item has a matching drag
 * copy in uppos and a piece in vegelements: tapping an item drags its copy, and dropping it on
 * bowl1 shows the piece and sets its nnn flag. Once the first five flags are set CheckAll shows a
 * hint. VegClicked, when every bowl child is visible, finishes the bowl, and MakeChild hands it to
 * Level3's first plate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Veg : MonoBehaviour
{
    public GameObject veghelp;
    public AudioClip itemmoved;
    public AudioClip selectsound;
    public AudioClip shinesound;
    public GameObject mainobj;
    public GameObject bowlmain;
    public Vector3[] pos;
    public GameObject downstrip;
    public GameObject[] downobjs;
    public GameObject[] vegelements;
    public GameObject[] uppos;
    public Sprite[] vegsprites;
    /// <summary>
    /// Placement flags per vegetable; CheckAll reads the first five, so it needs at least five
    /// entries.
    /// </summary>
    public int[] nnn;
	public GameObject createdobject;
	int num;
	bool vegcreated;
	int placedcount;
    void OnEnable()
    {
        bowlmain.SetActive(false);
        downstrip.SetActive(false);
        for (int lp = 0; lp < downobjs.Length; lp++)
        {
            pos[lp] = downobjs[lp].transform.localPosition;
            // Hides the drag copies; downobjs, pos and uppos must line up index for index.
            uppos[lp].SetActive(false);
        }
        foreach (Transform child in downstrip.transform)
        {
            child.gameObject.SetActive(false);
        }

    }

    public void MoveToCenter()
    {
        StartCoroutine("Center");
    }

    IEnumerator Center()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("x", -20));
        yield return new WaitForSeconds(1.0f);
        // The two 1 s waits put the help bubble 2 s after the slide-in starts.
        yield return new WaitForSeconds(1.0f);
        Level3.instance.helpimg.SetActive(true);
        Level3.instance.helpimg.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "I love eating Salads";
        iTween.ScaleFrom(Level3.instance.helpimg, iTween.Hash("x", 0, "y", 0));
        Level3.instance.PlayImagination();
        yield return new WaitForSeconds(3.0f);
        Level3.instance.helpimg.SetActive(false);
        downstrip.SetActive(true);
        iTween.ScaleFrom(downstrip, iTween.Hash("x", 0, "y", 0));
        yield return new WaitForSeconds(1);
        int i = 0;
        while (i < downobjs.Length)
        {
			GetComponent<AudioSource> ().clip = itemmoved;
			GetComponent<AudioSource> ().Play ();
            yield return new WaitForSeconds(0.1f);
            downobjs[i].gameObject.SetActive(true);
            downobjs[i].transform.localPosition = pos[i];
            // Each item is restored to its cached position and slides in from pos[3].x, so pos
            // needs at least four entries.
            iTween.MoveFrom(downobjs[i], iTween.Hash("x", pos[3].x, "time", 0.1, "islocal", true));

            i++;
        }
        bowlmain.SetActive(true);
        iTween.ScaleFrom(bowlmain, iTween.Hash("x", 0, "y", 0));

    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                // Loops over uppos but tests downobjs, so the two arrays must share one order and
                // uppos must not be longer. The tapped item's copy becomes the dragged object.
                for (int lp = 0; lp < uppos.Length; lp++)
                {
                    if (hit.collider.gameObject == downobjs[lp])
                    {
                        uppos[lp].gameObject.SetActive(true);
                        createdobject = uppos[lp];
                        num = lp;
                        print(num);
                        GetComponent<AudioSource>().clip = selectsound;
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (createdobject != null)
            {
                RaycastHit hit;

                createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

                createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, -50);
                //create a raycast checking if this can place on build area or not.
                Vector3 fwd = createdobject.transform.TransformDirection(Vector3.forward * 100);
                if (Physics.Raycast(createdobject.transform.position, fwd, out hit, 100))
                {
                    print(hit.collider.gameObject.name);

                    // Dropping on bowl1 hides the drag copies up to vegelements.Length, shows the
                    // bowl's own piece for num and flags it; placing the same vegetable twice just
                    // sets its flag to 1 again.
                    if (hit.collider.gameObject.name == "bowl1")
                    {
                        for (int lp = 0; lp < vegelements.Length; lp++)
                        {
                            uppos[lp].SetActive(false);
                        }
                        vegelements[num].SetActive(true);
                        nnn[num] = 1;
                        CheckAll();
                        createdobject = null;
                        print("ok fine1");
						GetComponent<AudioSource>().clip = selectsound; GetComponent<AudioSource>().Play();
                    }
                }
            }

        }
        // A release that never reached the bowl hides the copy.
        if (Input.GetMouseButtonUp(0))
        {
            if (createdobject != null)
            {
                createdobject.SetActive(false);
                createdobject = null;
            }
        }


    }

    /// <summary>
    /// Does nothing until every direct child of bowlmain is active in the hierarchy. It then hides
    /// the vegetable pieces, shows the finished bowl sprite vegsprites[0] and starts MakeChild.
    /// </summary>
    public void VegClicked()
    {
        foreach (Transform child in bowlmain.transform)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                return;
            }
        }


        for (int a = 0; a < vegelements.Length; a++)
        {
            vegelements[a].SetActive(false);
        }
        bowlmain.gameObject.GetComponent<Image>().sprite = vegsprites[0];
        bowlmain.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(vegsprites[0].rect.width, vegsprites[0].rect.height);

        StartCoroutine("MakeChild");

    }
    void CheckAll()
    {
        // Recounted from zero on each call, and the hint appears when the fifth set flag is
        // counted: flags 1, 1, 0, 1, 1 give 4 and no hint.
        placedcount = 0;
        for (int lp = 0; lp < 5;lp++)
        {
            if (nnn[lp] == 1)
            {
                placedcount = placedcount + 1;
                if (placedcount >= 5)
                {
                    print(placedcount);
                    veghelp.SetActive(true);
                    iTween.MoveFrom(veghelp.gameObject, iTween.Hash("y", veghelp.transform.position.y - 0.1f, "time", 0.8, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));

                }
            }
        }
    }
    /// <summary>
    /// Disables the bowl button against repeat clicks and reparents the bowl to Level3's plates[0]
    /// at local (0, 10). After 0.5 s it spawns the completion effect there, deactivates this panel
    /// and reports VegCompleted to Level3.
    /// </summary>
    IEnumerator MakeChild()
    {
        bowlmain.GetComponent<Button>().enabled = false;
        veghelp.SetActive(false);
        bowlmain.transform.parent = mainobj.GetComponent<Level3>().plates[0].transform;

		iTween.MoveTo(bowlmain.gameObject, iTween.Hash("x", 0, "y", 10, "islocal", true));

		GetComponent<AudioSource>().clip = shinesound; GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("x", 20));
        Instantiate(mainobj.GetComponent<Level3>().completeeffect1, mainobj.GetComponent<Level3>().plates[0].transform.position, Quaternion.identity);
        gameObject.SetActive(false);
        mainobj.GetComponent<Level3>().VegCompleted();
        yield return new WaitForSeconds(0.1f);
        Destroy(this.gameObject);

    }
}
