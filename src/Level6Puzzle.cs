/*
 * Runs a drag-and-drop matching puzzle: each piece in mainobjs snaps into place only over the slot
 * in dummyobjs with the same index. OnEnable records every piece's starting local position and
 * scale, and Update reuses those values to send a piece back when it is released away from its
 * slot. Update selects a piece on press, drags it while the button is held, and on a match
 * disables both colliders, parents the piece under its slot and counts the placement. After the
 * seventh placement, CheckTotalCount hides downstrip and reports completion to the Level6
 * component on maincam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class Level6Puzzle : MonoBehaviour {

	public GameObject maincam;

	public GameObject downstrip;

	public GameObject effect;
	public AudioClip shinesound;
	public AudioClip selectsound;

	public GameObject[] dummyobjs;
	public GameObject[] mainobjs;
	public Vector3[] pos;
	public Vector3[] scales;

	public float xpos;
	public float diff;
	public GameObject createdobject;

	public int totalcount;
	
	/// <summary>
	/// Records each piece's home pose every time the component is enabled. pos and scales must each
	/// be at least as long as mainobjs.
	/// </summary>
	void OnEnable()
	{
		for (int i = 0; i < mainobjs.Length; i++)
		{
			pos[i] = mainobjs[i].transform.localPosition;
			scales[i] = mainobjs[i].transform.localScale;
		}
	}

	void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit, 1000))
			{
				for (int i = 0; i < mainobjs.Length; i++)
				{
					if (hit.collider.gameObject == mainobjs[i])
					{
						// The picked piece is set to unit scale while it is dragged; its recorded
						// scale is restored by the release tween.
						mainobjs[i].transform.localScale = Vector3.one;
						createdobject = mainobjs[i];
						xpos = Input.mousePosition.x;
						PlaySelectSound();
					}
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			if (createdobject != null)
			{
				// ScreenToWorldPoint is called with z 0, and the next line then forces local z to
				// 0, so the dragged piece stays in its parent's plane.
				createdobject.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				createdobject.gameObject.transform.localPosition = new Vector3(createdobject.transform.localPosition.x, createdobject.transform.localPosition.y, 0);

				// Casts along the piece's own forward axis to find the slot it is hovering over.
				Vector3 fwd = createdobject.transform.TransformDirection(Vector3.forward * 1000);

				RaycastHit dummyhit;
				if (Physics.Raycast(createdobject.transform.position, fwd, out dummyhit, 1000))
				{
					for (int i = 0; i < mainobjs.Length; i++)
					{
						if (dummyhit.collider.gameObject == dummyobjs[i])
						{
							for (int j = 0; j < mainobjs.Length; j++)
							{
								// With the test i == j, this loop only checks whether the dragged
								// piece is mainobjs[i]. Dragging mainobjs[2] over dummyobjs[2]
								// snaps it, but dragging it over dummyobjs[3] does nothing.
								if (createdobject == mainobjs[j] && i == j)
								{
									mainobjs[i].GetComponent<BoxCollider>().enabled = false;
									dummyobjs[i].GetComponent<BoxCollider>().enabled = false;
									createdobject.transform.parent = dummyobjs[i].transform;
									mainobjs[i].transform.localScale = Vector3.one;
									// The piece was just parented under the slot, so a local
									// target of (0, 0) slides it onto the slot's origin.
									iTween.MoveTo(mainobjs[i], iTween.Hash("x", 0, "y", 0, "islocal", true));
									mainobjs[i].transform.rotation = dummyobjs[i].transform.rotation;
									GameObject effectn = Instantiate(effect, dummyobjs[i].transform.position - new Vector3(0, 0.2f, 0), Quaternion.identity);
									effectn.transform.localPosition = new Vector3(effectn.transform.position.x, effectn.transform.position.y, 0);
									totalcount++;
									createdobject = null;

									PlayShineSound();
									CheckTotalCount();
									// Returning ends this frame's Update, so the release branch
									// below is skipped; createdobject is already null by then.
									return;
								}
							}
						}
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (createdobject != null)
			{
				for (int i = 0; i < mainobjs.Length; i++)
				{
					if (createdobject == mainobjs[i])
					{
						// pos holds local positions, so this tween uses islocal to send the piece
						// back to where OnEnable found it.
						iTween.MoveTo(createdobject, iTween.Hash("x", pos[i].x, "y", pos[i].y, "islocal", true, "time", 0.5f));
						iTween.ScaleTo(createdobject, iTween.Hash("x", scales[i].x, "y", scales[i].y, "time", 0.5f));
					}
				}
			}
			createdobject = null;
		}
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

	void CheckTotalCount()
	{
		// Each placement disables the piece's collider, so every piece can add to totalcount only
		// once.
		if(totalcount >= 7)
		{
			print("now you have to show cakes");

			downstrip.SetActive(false);

			maincam.gameObject.GetComponent<Level6>().PuzzleCompleted();
		}
	}
}
