using UnityEngine;

public class CharacterGoalIn : MonoBehaviour {


    private MovingObject m_movingObject;


    public CharacterGoalIn() {
    }

    // Use this for initialization
    void Start () {


        m_movingObject = GetComponent<MovingObject>();

        m_movingObject.ControlMoveDir = Vector3.zero;
        m_movingObject.ControlTurnDir = Vector3.zero;
        m_movingObject.m_gravityScale = 0;

    }
    
    // Update is called once per frame
    void Update () {
        rigidbody.velocity = Vector3.up * 2.0f;
    }
}
