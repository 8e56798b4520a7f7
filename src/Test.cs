using UnityEngine;

/// <summary>
/// Clicking a collider tagged "Player" spawns a copy of t1, which then follows the mouse while the
/// button is held.
/// </summary>
public class Test : MonoBehaviour {

	public GameObject t1;
	public GameObject t2;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		Ray ray =	Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
		RaycastHit hit;
			if(Physics.Raycast(ray,out hit,100.0f))
			{
				if(hit.collider.tag == "Player")
				{
					t2 = Instantiate(t1,hit.collider.transform.position,transform.rotation);
					print("working");
				}
			}
		}
		if(Input.GetMouseButton(0))
		{
			// The copy keeps its depth, and t2 must be assigned before the first held frame.
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			t2.gameObject.transform.position = new Vector3(p.x, p.y, t2.transform.position.z);
			print(Camera.main.ScreenToViewportPoint(Input.mousePosition));
		}
	
	}
}
