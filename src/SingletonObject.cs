/*
 * Keeps one GameObject alive per name. The first instance to wake registers itself in a static
 * table keyed by its GameObject name. Any later object with the same name destroys itself
 * immediately.
 */
using UnityEngine;
using System.Collections;

public class SingletonObject : MonoBehaviour {
    private static Hashtable s_object = new Hashtable();

    void Awake(){
        if (s_object.ContainsKey(this.gameObject.name) == false)
        {
            s_object[this.gameObject.name] = this;
        }
        else
        {
            // The registered instance itself passes this check, so it is never destroyed by it.
            if (s_object[this.gameObject.name] != this)
            {
                DestroyImmediate(gameObject);
                return;
            }
        }
    }

	// Use this for initialization
	void Start () {
        
	}
	
	
}
