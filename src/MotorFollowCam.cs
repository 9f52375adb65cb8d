/*
 * Third-person camera that springs toward a followed object and looks at it. Each LateUpdate eases
 * a look-at point toward the target. Unless m_eyeLock is set, it also eases the eye to a spot
 * m_distance away horizontally and m_height above that point, keeping roughly its current viewing
 * direction. A FollowCamTarget child, when present, is followed instead of the given object.
 */
using UnityEngine;

public class MotorFollowCam : MonoBehaviour
{
	public float m_distance = 10f;
	public float m_height = 10;
	public bool m_eyeLock = false;
	public Vector3 m_posTargetPrev = new Vector3(0 , 10,10);
	
	
	/// <summary>
	/// ターゲットの中心座標
	/// </summary>
	public Vector3 m_posTarget = Vector3.zero;
	
	
	/// <summary>
	/// カメラの視点
	/// </summary>
	public Vector3 m_posEye = new Vector3(0 , 10,10);
	
	public float m_eyeMaxSpeed = 0.5f;
	public float m_eyeMoveScale = 1;

	public float m_dampTarget = 10;
	public float m_dampEye = 10;
	public GameObject m_targetObject = null;

	public float m_limitTopHeight = 30f;
	public float m_limitLowHeight = -5f;
	private bool m_init = false;
	
	void Start()
	{
	}

	// Use this for initialization
	void Awake () 
	{
		m_targetObject = null;
		
	}
	
	/// <summary>
	/// ターゲット座標の取得
	/// </summary>
	/// <returns>The target position.</returns>
	private Vector3 GetNextTargetPosition()
	{
        if (m_targetObject == null)
        {
            return Vector3.zero;
        }

        return m_targetObject.transform.position;
	}

    public void SetTargetObject(GameObject targetObj)
    {
        if (targetObj == null)
        {
            return;
        }

        FollowCamTarget followCamTarget = targetObj.GetComponentInChildren<FollowCamTarget>();

        if (followCamTarget != null)
        {
            m_targetObject = followCamTarget.gameObject;
        }
        else
        {
            m_targetObject = targetObj;
        }
	}

	private Vector3 GetNextEyePosition()
	{
        // With m_eyeMoveScale 1 this gives the eye's offset from the previous look-at point, so
        // the viewing direction is kept; with 0 it is measured from the new target position
        // instead.
        Vector3 v = GetNextTargetPosition() - m_posTargetPrev;
	
		v = m_posEye + v * m_eyeMoveScale;
        v -= GetNextTargetPosition();

	
		// Only the horizontal direction is used; if the eye is straight above the target, the
		// result is zero and the camera sits directly above m_posTarget.
		v.y = 0;
		v.Normalize ();
        Vector3  res = m_posTarget + v * m_distance;
		res.y += m_height;
		return res;
	}

	void OnPlayerSelected (GameObject player)
	{
        SetTargetObject(player);

        
    }
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void InitCheck()
	{
			if(!m_init)
			{
				m_posEye = transform.position;
				if(m_targetObject != null )
				{
					// Initialization completes only once a target exists; until then, the eye is
					// reset to the current position on each call.
					m_init = true;
					m_posTargetPrev = m_targetObject.transform.position;
					m_posTarget = m_targetObject.transform.position;
				}
			}

	
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (m_targetObject == null) {
			GameObject[] playerObject = GameObject.FindGameObjectsWithTag("Player");
			
			foreach (GameObject obj in playerObject) {
				Debug.Log(obj.name);
				// When several objects carry the Player tag, the last one in the returned array is
				// kept.
				m_targetObject =obj;
			}
			
		}

		InitCheck();

		
		m_height  = Mathf.Clamp( m_height , m_limitLowHeight , m_limitTopHeight);
		m_posTarget = NGUIMath.SpringLerp( m_posTarget , GetNextTargetPosition() , m_dampTarget  , Time.deltaTime);
		if (!m_eyeLock )
		{	
		
			m_posEye = NGUIMath.SpringLerp( m_posEye , GetNextEyePosition() , m_dampEye  , Time.deltaTime);
			this.transform.position = m_posEye;
		}

		this.transform.LookAt( m_posTarget, Vector3.up);

		m_posTargetPrev = m_posTarget;

		
	}
}
