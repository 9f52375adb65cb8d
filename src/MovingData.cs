/*
 * A serializable bundle of movement tuning values: gravity, move and turn speeds on ground and in
 * air, up-vector handling, slope limit and slide force, jump power, damping and stop distance. It
 * also has enums that choose among move, up-vector and turn methods. It holds data only and has no
 * behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class MovingData
{
    public enum MoveMethodType
    {
        ControlMoveDir = 0,
        TransformForward,
        MixedFactor,
    }
    public enum UpVectorType
    {
        Fixed = 0,
        Auto,
    }
    public enum TurnMethodType
    {
        Linear = 0,
        Slerp,
        CustomCurve,
    }
    public bool m_isUserGravity;
    public Vector3 m_userGravity = Vector3.down * 25.0f;

    public MoveMethodType m_moveMethod;
    public float m_moveMixedFactor = 1.0f;
    public float m_moveSpeed = 30.0f;
    public float m_moveSpeedAir = 15.0f;

    public UpVectorType m_upVectorType = UpVectorType.Fixed;
    public Vector3 m_upVector = Vector3.up;
    public float m_upVectorSlerp = 15.0f;

    public TurnMethodType m_turnMethod = TurnMethodType.Linear;
    public AnimationCurve m_turnCurve;
    public float m_turnSpeed = 50.0f;
    public float m_turnSpeedAir = 20.0f;
    public float m_turnTime = 0.5f;


    public bool m_applyMovingPlatform = true;
    public float m_slopeLimit = 40f;
    public float m_slopeSlideForce = 40.0f;

    public float m_jumpPower = 20.0f;

    public float m_dampGround = 10.0f;
    public float m_dampAir = 2.0f;
    public float m_dampTurn = 2.0f;

    public float m_dampMoveDir = 0.9f;

    public float m_stopDistance = 1.0f;

}
