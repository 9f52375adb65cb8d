/*
 * While a collider with a Motor stays in this trigger, it is parented under this object's parent
 * so it moves with it. When the collider leaves, it is detached to the scene root.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
    public MovingPlatform() { }

    void Start () {
	
	}
	
	void Update () {
	
	}


    void OnTriggerStay(Collider other)
    {

        Motor motor = other.GetComponent<Motor>();

        if( motor != null )
        {
            other.transform.parent = transform.parent;
        }

    }

    void OnTriggerExit(Collider other)
    {
        Motor motor = other.GetComponent<Motor>();

        if( motor != null )
        {
            other.transform.parent = null;
        }

    }

}
