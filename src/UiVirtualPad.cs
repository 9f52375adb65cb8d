/*
 * Turns touches on an NGUI pad into a stick position, in the pad's local pixels, and publishes it
 * to GameInput as an axis under m_name. Press and drag events move the stick to the touch point,
 * zeroing it inside m_deadZoneDistance and clamping it to m_limitDistance. While pressed, Update
 * sends the stick offset divided by the limit, so (40,0) with a limit of 80 gives (0.5,0). After
 * release the stick shrinks by m_damp each frame, or Unity's input axes are used instead when
 * m_useUnityInput is set.
 */
using UnityEngine;

//
// 仮想パッドUI
//

public class UiVirtualPad : MonoBehaviour
{
	// パッドの名前
	public	string	m_name;
	
	// パッドのスティックオブジェクト
	public	GameObject	m_stick = null;
	
	/// <summary>
	/// Radius in pad pixels that maps to an axis magnitude of 1.
	/// </summary>
	public	float		m_limitDistance	= 80;
	public	float		m_deadZoneDistance = 10.0f;
	/// <summary>
	/// Per-frame factor for a released stick: with 0.5, an offset of 40 becomes 20, then 10, then
	/// 5, and the axis drops to zero once the offset is inside the dead zone.
	/// </summary>
	public	float		m_damp = 0.5f;
	
	// UnityのAxis名
	public	bool	m_useUnityInput = false;
	public	string	m_unityHorizontal = "Horizontal";
	public	string	m_unityVertical = "Vertical";
	
	private bool	m_isPress = false;

	private Vector3			m_localPos = Vector3.zero;
	
	//--------
	
	void Update()
	{
		if( m_isPress == false )
		{
			// 離されたらスティック位置が戻るように
			Vector2 touchPos = StickPosition;

			if( touchPos != Vector2.zero )
			{
				touchPos *= m_damp;
				StickPosition = touchPos;
			}
			
			// デッドゾーンの判定
			touchPos = CheckDeadZone( touchPos );
			
			if( m_useUnityInput == true )
				UpdateInputAxisFromUnitInput();
			else
				SetAxisValue( touchPos / m_limitDistance );
		}
		else
		{
			UpdateInputAxis();
		}
	}
	
	//--------
	
	void SetAxisValue( Vector3 value )
	{
		// The magnitude is clamped to 1, so larger input is scaled down onto the unit circle.
		GameInput.Instance.SetAxis( m_name, Vector3.ClampMagnitude( value, 1.0f) );
	}
	
	//--------
	
	void UpdateInputAxisFromUnitInput()
	{
		Vector3 axis = Vector3.zero;
		// Unity's axes fill x and z, while the touch path fills x and y.
		axis.x = Input.GetAxis( m_unityHorizontal );
		axis.z = Input.GetAxis( m_unityVertical );
		
		SetAxisValue( axis );
	}
	
	//--------
	
	void UpdateInputAxis()
	{
		Vector2 touchPos = StickPosition;
		
		if( touchPos != Vector2.zero )
		{
			float mag = touchPos.magnitude / m_limitDistance;
			touchPos = touchPos.normalized * mag;
			// ゲームに入力を送る
			SetAxisValue( touchPos );
		}
		else
		{
			SetAxisValue( Vector3.zero );
		}
	}
	
	//---------
	
	// スティックの座標を取得、代入
	Vector2		StickPosition
	{
		get{
			Vector2 touchPos = Vector2.zero;
			touchPos.x = m_stick.transform.localPosition.x;
			touchPos.y = m_stick.transform.localPosition.y;
			return touchPos;
		}
		
		set{
			m_localPos.x = value.x;
			m_localPos.y = value.y;
			m_localPos.z = m_stick.transform.localPosition.z;
			m_stick.transform.localPosition = m_localPos;
		}
	}
	
	// タッチ位置の座標を取得
	Vector2		TouchPosition
	{
		get{
			return NGUIMath.ScreenToParentPixels( UICamera.lastTouchPosition, gameObject.transform );
		}
	}

	//---------
	
	// パッド操作開始
	void OnPress( bool isDown )
	{
		// The stick moves before the flag changes, so on release it is placed at the release point
		// and then eases back from there.
		UpdateStickPosition();
		
		m_isPress = isDown;
		
	}
	
	// パッドのドラッグ開始
	void OnDragStart()
	{
		UpdateStickPosition();
	}
	
	//-----
	
	// パッドのドラッグ処理
	void OnDragEnd()
	{
		UpdateStickPosition();
	}
	
	
	//-----
	
	// パッドのドラッグ処理
	void OnDrag(Vector2 delta)
	{
		UpdateStickPosition();
	}

	//--------
	
	// スティックの位置をパッドの座標に更新
	void UpdateStickPosition()
	{
		if( m_stick == null )
			return;
		
		Vector2 touchPos = TouchPosition;
		
		// デッドゾーンの判定
		touchPos = CheckDeadZone( touchPos );
		
		// リミットを超えた位置にスティックが移動できないようにする
		touchPos = CheckLimit( touchPos );
		
		StickPosition = touchPos;
	}
	
	//--------
	
	//　デッドゾーンの判定
	Vector2 CheckDeadZone( Vector2 touchPos )
	{
		float mag = touchPos.magnitude;

		if ( mag <= m_deadZoneDistance)
		{
			return Vector2.zero;
		}
		
		return touchPos;
	}

	//-------
	
	// リミットの判定
	Vector2			CheckLimit( Vector2 touchPos )
	{
		float mag = touchPos.magnitude;
		
		if( mag <= m_limitDistance )
		{
			return touchPos;	
		}
		
		return touchPos.normalized * m_limitDistance;
	}
}
