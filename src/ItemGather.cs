/*
 * Marks item-tagged colliders that enter its trigger as eaten by this transform and passes
 * OnGoldCube messages up to its parent; the trigger radius can be changed at run time.
 */
using UnityEngine;

public class ItemGather : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == Util.Tag.Item)
		{
			GoldCube item = col.GetComponent<GoldCube>();
			if(item != null)
				item.m_eatObject = this.transform;
		}
	}
    void OnGoldCube()
    {
        transform.parent.SendMessage("OnGoldCube",SendMessageOptions.DontRequireReceiver);
    }
    public void ChangeColliderRadius(float value)
    {
        SphereCollider sphere = GetComponent<SphereCollider>();
        if (sphere != null)
        {
            sphere.radius = value;
        }
    }
}
