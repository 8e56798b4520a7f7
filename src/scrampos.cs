/*
 * Collects this object's direct children into pos in Awake, in hierarchy order.
 */
using UnityEngine;

public class scrampos : MonoBehaviour 
{
    public Transform[] pos;
	// Use this for initialization
    void Awake()
    {
        pos = new Transform[transform.childCount];

        for(int i=0;i<transform.childCount;i++)
        {
            pos[i] = transform.GetChild(i);
        }
    }
	void Update () {
	
	}
}
