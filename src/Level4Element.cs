/*
 * Target for a draggable item: LevelImage accepts an item whose number matches no, counts it once
 * on the Level4 component of "Main Camera", swaps the item to upimg at that sprite's pixel size,
 * and glides it onto this target.
 */
using UnityEngine;


public class Level4Element : MonoBehaviour
{
    public Sprite upimg;
    public int no;
    GameObject cam;
    public GameObject effect;
    public  bool reached;

	void Start () 
	{
		cam = GameObject.Find("Main Camera");
	}

	void Update () 
	{
	
	}
    public void LevelImage(int num,GameObject other)
    {
        // The reached flag makes any later match ignored, so each target counts toward the total
        // only once.
        if (!reached&&num == no)
        {
            reached = true;
            cam.GetComponent<Level4>().IncreaseTotalElements();
            other.GetComponent<Collider>().enabled = false;
            print("fine");
            other.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = upimg;
            other.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(upimg.rect.width, upimg.rect.height);
            iTween.MoveTo(other.gameObject, iTween.Hash("x", transform.position.x, "y", transform.position.y));
            Instantiate(effect, transform.position - new Vector3(0, 0.3f, 100), Quaternion.identity);
            cam.GetComponent<Level4>().PlaySelectSound();
        }
        else
            return;
    }
}
