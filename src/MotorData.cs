using UnityEngine;

[System.Serializable]
public class MotorData
{
    public enum JumpDirType
    {
        /// <summary>
        /// ワールド上方向
        /// </summary>
        WorldUp,

        /// <summary>
        /// ローカル上方向
        /// </summary>
        LocalUp,
    };


    public static MotorData Default = new MotorData();

    /// <summary>
    /// 移動速度
    /// </summary>
    public float m_moveSpeed = 20f;

    /// <summary>
    /// 飛行中の移動速度補正
    /// </summary>
    public float m_moveSpeedFlyScale = 0.5f;
    /// <summary> 転換速度 </summary>
	public float m_turnSpeed = 1;

    /// <summary> Jumpパワー </summary>
    public float m_jumpPower = 30;

    /// <summary> 移動加速 </summary>
    public float m_moveAccel = 1;

    /// <summary> 最大速度 </summary>
    public float m_maxVelocity = 20.0f;

    /// <summary> 上方向ベクトル </summary>
    public Vector3 m_targetUpVector = Vector3.up;

    /// <summary>
    /// 重力
    /// </summary>
    public Vector3 m_gravity = Vector3.up * -30f;

    /// <summary>
    /// 地面に着いているときのダンピング幅
    /// </summary>
    public float m_dampVelocityGround = 20;

    /// <summary>
    /// 飛んでいる時のダンピング幅
    /// </summary>
    public float m_dampVelocityFly = 1;

    /// <summary>
    /// 移動のダンピング幅
    /// </summary>
    public float m_dampMove = 5;

    /// <summary>
    /// ジャンプのダンピング幅
    /// </summary>
    public float m_dampJump = 10;
    
    /// <summary>
    /// 吹き飛ばされのダンピング幅
    /// </summary>
    public float m_dampPush = 10;
}
