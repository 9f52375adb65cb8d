using UnityEngine;

/// <summary>
/// コントロールデータ
/// </summary>
public class ControlData
{
	
	/// <summary>
	/// 移動方向 (0,1.0サイズ)
	/// </summary> 
	public Vector3 m_moveDir = Vector3.zero;
	/// <summary>
	/// 旋回方向 (0,1.0サイズ)
	/// </summary>
	public Vector3 m_turnDir = Vector3.zero;
	
	/// <summary>
	/// ジャンプ可否
	/// </summary>
	public bool m_jump = false;

    
}
