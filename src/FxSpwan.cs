/*
 * On Start, turns the spawned object to a random rotation if that option is on, and destroys it
 * after m_deleteTime seconds unless that value is zero.
 */
using UnityEngine;

public class FxSpwan : MonoBehaviour {



    public float        m_deleteTime = 0;
    public bool         m_randomRotation = true;


    public FxSpwan() { }


    void Start() {


        if( m_randomRotation ) {
            transform.rotation = Random.rotationUniform;
        }

        if( m_deleteTime != 0.0f) {
            Destroy( gameObject , m_deleteTime );
        }
    }
}
