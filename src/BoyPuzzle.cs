/*
 * Runs a 20-piece drag-and-drop jigsaw for either the boy or the girl figure. Movemainobj or
 * MoveGirlObj picks the piece set and its sprite rows. ArrangePuzzle lays the pieces over their
 * slots using the chosen background's sprites, and MoveAllPuzzleElements then scatters them to
 * dummy1's layout, saving each scatter spot in pos. Update lets the player drag one piece at a
 * time: a piece let go too early flies back to its pos entry, while a piece whose forward ray
 * meets a slot of the same name locks there and raises tot. At 20 locked pieces the success panels
 * appear, and Done hands control back to Level5.
 */
using UnityEngine;
using System.Collections;
public class BoyPuzzle : MonoBehaviour
{

    public GameObject niceobj,dummy1,completeeffect,mainobj,done,boymain;
    public Sprite[] t1,t3,t2,t4,g1,g2,g3,g4;
    int num;
    public  int bgno;
    /// <summary>
    /// One sprite row per background, rebuilt by Movemainobj or MoveGirlObj; bgno picks the row, so
    /// it must be 0 to 3.
    /// </summary>
    public Sprite[][] tt = new Sprite[4][];
    /// <summary>
    /// Scattered local position of each piece, filled by MoveAllPuzzleElements and used to send a
    /// dropped piece back home.
    /// </summary>
    Vector3[] pos = new Vector3[20];
    float offset = 0.001f;
    public GameObject girlobj, boyobj,downobj;
    float posx, posy;
    bool onpress;
    float swipeStartTime;

    public GameObject hitobj;
    float swipeDist, swipeTime; 

    /// <summary>
    /// Number of pieces locked into their slots; both start methods reset it to 0, and 20 ends the
    /// puzzle.
    /// </summary>
    public int tot;


    void Awake()
    {
    }

    /// <summary>
    /// Puts piece i of boymain at the world position of this object's child i, sizes its
    /// BoxCollider from the RectTransform, and gives it sprite tt[bgno][i]; both hierarchies need
    /// at least 20 children.
    /// </summary>
    void ArrangePuzzle()
    {
        for (int i = 0; i < 20; i++)
        {
            boymain.transform.GetChild(i).transform.position = transform.GetChild(i).transform.position;
            boymain.transform.GetChild(i).GetComponent<BoxCollider>().size = new Vector2(boymain.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.x, boymain.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.y);

            boymain.transform.GetChild(i).transform.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = tt[bgno][i];
            boymain.transform.GetChild(i).localScale = new Vector3(1, 1, 1);
        }
    }
    /// <summary>
    /// After a 3 s pause, each piece leaves 0.2 s after the one before, so the last starts about 7
    /// s in; only then is the Level5 camera object turned off.
    /// </summary>
    IEnumerator  MoveAllPuzzleElements()
    {
        yield return new WaitForSeconds(3);
        for (int i = 0; i < 20; i++)
        {
             // These locals hide the posx/posy fields, so the drag start x stored by Update is
             // left alone.
             float posx = dummy1.transform.GetChild(i).transform.localPosition.x;
             float posy = dummy1.transform.GetChild(i).transform.localPosition.y;

            yield return new WaitForSeconds(0.2f);
            pos[i] = new Vector3(posx, posy, 0);
            iTween.MoveTo(boymain.transform.GetChild(i).transform.gameObject, iTween.Hash("x", posx, "y", posy, "islocal", true, "time", 0.5f));
            iTween.ScaleTo(boymain.transform.GetChild(i).transform.gameObject, iTween.Hash("x", 0.5, "y", 0.5));
            mainobj.GetComponent<Level5>().PlayMovedSound();
        }
        mainobj.GetComponent<Level5>().cam.SetActive(false); 
    }

    void Update()
    {
        Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit1;



        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray1, out hit1, 1000))
            {
                print(hit1.collider.gameObject);
                for (int i = 0; i < 20; i++)
                {
                    // The index of the hit child is kept in num so that a release can look up that
                    // piece's home in pos[num].
                    if (hit1.collider.gameObject == boymain.transform.GetChild(i).transform.gameObject)
                    {
                        onpress = true;
                        posx = Input.mousePosition.x;
                      
                        num = i;
                        hitobj = boymain.transform.GetChild(i).gameObject;
                        swipeStartTime = Time.time;
                        mainobj.GetComponent<Level5>().PlaySelectSound();
                    }
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A piece already locked was set to null during the drag, so this snap-back only
            // reaches pieces that were not matched.
            if (hitobj != null && swipeTime >= 0.01f)
            {
                iTween.MoveTo(hitobj, iTween.Hash("x", pos[num].x, "y", pos[num].y, "islocal", true, "time", 0.5f));

                hitobj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }
            hitobj = null;

            onpress = false;
        }

        if (onpress == true)
        {
              // swipeTime is updated before the GetMouseButton block below, so on the press frame
              // it is 0 and dragging starts on the next frame.
              swipeTime = Time.time - swipeStartTime;
              swipeDist = Mathf.Abs(Input.mousePosition.x -posx);
           if (hitobj != null)
            {
                hitobj.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
                // ScreenToWorldPoint can leave a non-zero depth, so local z is put back to 0 to
                // keep the piece in its parent's plane.
                hitobj.gameObject.transform.localPosition = new Vector3(hitobj.transform.localPosition.x, hitobj.transform.localPosition.y, 0);
            }
        }
        else
        {
            offset = 0f;
        }


        if (Input.GetMouseButton(0))
        {
            if ( hitobj != null && swipeTime >= 0.01f)
            {
                  hitobj.transform.localScale = new Vector3(1, 1, 1);
                RaycastHit hit;

                Vector3 fwd = hitobj.transform.TransformDirection(Vector3.forward * 1000);

                hitobj.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                hitobj.gameObject.transform.localPosition = new Vector3(hitobj.transform.localPosition.x, hitobj.transform.localPosition.y, 0);

                // A slot counts as the target only when its name equals the piece's name, so each
                // slot must carry the name of its piece.
                if (Physics.Raycast(hitobj.transform.position, fwd, out hit, 1000))
                {
                    if (hit.collider.gameObject.name == hitobj.name)
                    {
                        Instantiate(completeeffect, hitobj.transform.position, Quaternion.identity);
                        // With its collider off, the locked piece can no longer be picked by the
                        // press raycast.
                        hitobj.GetComponent<Collider>().enabled = false;
                      
                        hitobj.transform.localPosition = hit.collider.transform.localPosition;
                        // Clearing hitobj stops further dragging and keeps the release handler
                        // from sending the piece back to pos.
                        hitobj = null;
                        tot++;
                        mainobj.GetComponent<Level5>().PlayShineSound();
                        CheckEveryPosition();
                    }

                }
            }
        }
    }

    public void ChangeBG(int bg)
    {
        bgno = bg;
    }

    public void Movemainobj()
    {
        tot = 0;
        boymain = boyobj;
        // tt must be built before ArrangePuzzle reads tt[bgno]; bgno itself has to be set through
        // ChangeBG first.
        tt = new Sprite[][] { t1, t2, t3, t4 };
        ArrangePuzzle();
        downobj.transform.localPosition = new Vector3(0, downobj.transform.localPosition.y,downobj.transform.localPosition.z);
        boyobj.SetActive(true);
         downobj.SetActive(true);
         // MoveFrom slides downobj in from x -20 to the position just set.
         iTween.MoveFrom(downobj, iTween.Hash("x", -20));
        StartCoroutine("MoveAllPuzzleElements");
    }

    public void MoveGirlObj()
    {
        tot = 0;
        boymain = girlobj;
        tt = new Sprite[][] { g1, g2, g3, g4 };
        downobj.transform.localPosition = new Vector3(0, downobj.transform.localPosition.y, downobj.transform.localPosition.z);
         girlobj.SetActive(true);
         downobj.SetActive(true);
        ArrangePuzzle();
          iTween.MoveFrom(downobj, iTween.Hash("x", -20));
         StartCoroutine("MoveAllPuzzleElements");
    }

    void CheckEveryPosition()
    {
        if (tot >= 20)
        {
            print("finished");
            downobj.SetActive(false);
            niceobj.SetActive(true);
            iTween.ScaleFrom(niceobj, iTween.Hash("x", 0, "y", 0, "time", 0.5f));

            // niceobj stays up for 2.5 s before Check5 swaps it for the done panel.
            Invoke("Check5", 2.5f); 
        }
    }

    void Check5()
    {
        niceobj.SetActive(false);
        done.SetActive(true);
        iTween.ScaleFrom(done, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
    }

    public void Done()
    { 
        mainobj.GetComponent<Level5>().PlayButtonSound();
        done.SetActive(false);
        // True only when exactly one of the two figures has been chosen, so only the first
        // finished figure slides off; after the second, it stays for the final effect.
        if (!mainobj.GetComponent<Level5>().boyclicked && mainobj.GetComponent<Level5>().girlclicked || (mainobj.GetComponent<Level5>().boyclicked && !mainobj.GetComponent<Level5>().girlclicked))
        {
            iTween.MoveTo(boymain, iTween.Hash("x", 20));
        }

        iTween.MoveTo(downobj, iTween.Hash("x", -20));
        mainobj.GetComponent<Level5>().BoyFinished();
    }
}
