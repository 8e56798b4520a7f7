using UnityEngine;

/// <summary>
/// Collects the direct children of this object into pos, in hierarchy order.
/// </summary>
public class scrampos : MonoBehaviour 
{
    public Transform[] pos;
	// Use this for initialization
    void Awake()
    {
        // The array is sized from childCount before the loop, and the loop reads the same object's
        // children, so every slot is filled.
        pos = new Transform[transform.childCount];

        // GetComponentInChildren checks this object first, so t1 is this object's own Transform.
        Transform t1 = GetComponentInChildren<Transform>();

        for(int i=0;i<t1.childCount;i++)
        {
            pos[i] = t1.GetChild(i);
        }
    }
	void Update () {
	
	}
}
