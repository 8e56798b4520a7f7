/*
 * Makes an object follow the mouse while it is held, and eases it back to its Awake position once
 * it is let go. Mouse press and release set the hits flag and raise the static hold and release
 * events. Update calls the virtual UpdateFun each frame, which reads hits to choose between
 * following the pointer and returning home. With ShouldClone set, the first held frame spawns a
 * copy of cloneObject and marks the copy as already held, so the copy follows the pointer while
 * the original stays in place.
 */
using System;
using UnityEngine;
public class DragObjectBase : MonoBehaviour
{
    public delegate void ToolHolded();

    public delegate void ToolRelease();

    /// <summary>
    /// Home position read in Awake; while not held and ShouldReset is true, the object eases back
    /// here.
    /// </summary>
    private Vector3 orgPos;

    public bool ShouldReset = true;

    public GameObject LockObj;

    /// <summary>
    /// True while held. Mouse down sets it and mouse up clears it, and a left-button release seen
    /// in UpdateFun also clears it. A new clone gets it preset to true, so it follows the pointer
    /// without its own OnMouseDown.
    /// </summary>
    private bool hits;

    private bool ImClone;

    /// <summary>
    /// Makes sure the grab offset is measured and a clone is spawned only once per press. It is
    /// reset on every frame that hits is false.
    /// </summary>
    private bool once;

    /// <summary>
    /// Offset from the pointer's world point to the object at grab time, cut to x and y. It keeps
    /// the grab point under the cursor instead of snapping the centre to it.
    /// </summary>
    private Vector2 initDef;

    public bool ShouldClone;

    public bool ImCloneMovable;

    /// <summary>
    /// A value of 0 shows LockObj and any other value hides it; it is read only in Awake.
    /// </summary>
    public int isLock = 1;

    public bool needObjUp = true;

    public GameObject cloneObject;

    private float upVal;

    private GameObject clone;

    private Vector3 fwd;

    public int detailIndex;

    /// <summary>
    /// These events are static, so every instance shares one hold event and one release event,
    /// whichever object was pressed.
    /// </summary>
    public static event ToolHolded toolHoldEvent;

    public static event ToolRelease toolReleaseEvent;

    private void Awake()
    {
        this.orgPos = base.transform.position;
        this.SetLockUnlockTexture();
    }

    private void Start()
    {
    }

    private void OnMouseDown()
    {
        this.hits = true;
        this.ShowDetail();
    }

    private void OnMouseUp()
    {
        this.hits = false;
        this.HideDetails();
    }

    public virtual void UpdateFun()
    {
        // World-space forward axis, used by the release raycasts below.
        this.fwd = base.transform.TransformDirection(Vector3.forward);
        RaycastHit raycastHit;
        if (this.hits)
        {
            if (!this.once)
            {
                // Example: an object at (2, 1) grabbed with the pointer at (1.5, 1.2) gives
                // initDef (0.5, -0.2). On later frames the object is kept 0.5 right of the pointer
                // and 0.2 below it.
                this.initDef = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                this.once = true;
                if (this.ShouldClone)
                {
                    this.clone = UnityEngine.Object.Instantiate(this.cloneObject);
                    // Sets the copy up as a held clone: it will not clone again, it measures its
                    // own grab offset next frame, and it starts following at once.
                    this.clone.GetComponent<DragObjectBase>().ShouldClone = false;
                    this.clone.GetComponent<DragObjectBase>().once = false;
                    this.clone.GetComponent<DragObjectBase>().hits = true;
                    this.clone.GetComponent<DragObjectBase>().ImClone = true;
                    this.clone.GetComponent<DragObjectBase>().ImCloneMovable = this.ImCloneMovable;
                    Vector3 pressPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    this.clone.transform.position = new Vector3(pressPoint.x + this.initDef.x, pressPoint.y + this.initDef.y, -9f);
                }
            }
            // A cloning source never moves while held; only its copy follows the pointer.
            if (this.ShouldClone)
            {
                return;
            }
            Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (this.needObjUp)
            {
                this.upVal = 0.5f;
            }
            else
            {
                this.upVal = 0f;
            }
            // The Lerp factor deltaTime*15 is about 0.25 at 60 fps, so each frame closes a quarter
            // of the remaining gap to the pointer target.
            base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(pointer.x + this.initDef.x, pointer.y + this.initDef.y + this.upVal, -9.2f), Time.deltaTime * 15f);
        }
        else
        {
            this.once = false;
            if (!this.ShouldReset)
            {
                return;
            }
            // The return uses deltaTime*5, which is about 0.08 of the gap per frame at 60 fps, a
            // third of the follow speed.
            base.transform.position = Vector3.Lerp(base.transform.position, this.orgPos, Time.deltaTime * 5f);
        }
        // Runs only on the frame the left button comes up. This is what ends the hold for a clone,
        // which never receives OnMouseDown or OnMouseUp.
        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }
        this.hits = false;
        if (this.ImClone)
        {
            if (this.clone != null && Physics.Raycast(base.transform.position, this.fwd, out raycastHit, 100f))
            {
                if (raycastHit.collider.gameObject.tag == "Player")
                {
                    MonoBehaviour.print("working");
                }
            }
            else
            {
                float t = 0.1f;
                if (!this.ImCloneMovable)
                {
                    MonoBehaviour.print("r1");
                    t = 0.1f;
                }
                else
                {
                    // On release, a movable clone that finds no collider within 100 units along
                    // its forward axis is destroyed 0.1 s later, since t still holds 0.1 at this
                    // point.
                    if (Physics.Raycast(base.transform.position, this.fwd, out raycastHit, 100f))
                    {
                        if (raycastHit.collider.gameObject.tag == "Player")
                        {
                            MonoBehaviour.print("working");
                        }
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(base.gameObject, t);
                    }
                    MonoBehaviour.print("r2");
                    t = 1f;
                }
            }
        }
    }

    private void ShowDetail()
    {
        // The hold event fires only when Time.timeScale is exactly 1. The release event has no
        // such check.
        if (Time.timeScale == 1f && DragObjectBase.toolHoldEvent != null)
        {
            DragObjectBase.toolHoldEvent();
        }
        MonoBehaviour.print("reached");
    }

    private void HideDetails()
    {
        if (DragObjectBase.toolReleaseEvent != null)
        {
            DragObjectBase.toolReleaseEvent();
        }
    }

    private void SetLockUnlockTexture()
    {
        // LockObj is optional; without it the lock state is not shown.
        if (this.LockObj == null)
        {
            return;
        }
        if (this.isLock == 0)
        {
            this.LockObj.SetActive(true);
        }
        else
        {
            this.LockObj.SetActive(false);
        }
    }

    private void Update()
    {
        this.UpdateFun();
    }
}
