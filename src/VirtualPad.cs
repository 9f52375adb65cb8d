/*
 * An on-screen joystick or button drawn with IMGUI. OnGUI places the pad from m_pivot and m_center
 * into m_guiPos, and the next Update hit-tests touches and the mouse against that point. The drag
 * offset is clamped, passed through a dead zone and turned into an x/z direction of length 0 to 1,
 * which is written to the GameInput axis m_name every frame. In button mode, GameInput.OnButton is
 * called while the button is held, and enabling or disabling a pad resets its axis to zero.
 */
using UnityEngine;

public class VirtualPad : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		
		Left,
		Center,
		Right,
		
		BottomLeft,
		Bottom,
		BottomRight,
	}
	
	public bool m_isButton;
	public string m_name = "Move";
	public string m_inputAxisHorizontal = "Horizontal";	// GetAxisRaw( "Horizontal" )
	public string m_inputAxisVertical = "Vertical";		// GetAxisRaw( "Vertical" )
	public bool m_syncUnityInput;
	public bool m_invisibleWeb;
	public bool m_invisiblePc;
	public bool m_visibleGui = true;
	
	public Pivot m_pivot;
	public Vector2 m_center;// top left
	
	public float m_deadZone = 10;
	public float m_damp = 0.5f;
	public float m_checkRadius = 200;
	public float m_maxRadius = 100;
	public Texture m_texture;
	public Texture m_textureBack;
	public float m_imageScale = 1;
	
	public Vector3 m_controlDir = Vector3.zero;
	
	private Vector2 m_pos;
	
	private Vector2 m_guiPos;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( m_isButton == false )
			UpdatePad();
	}
	
	void UpdatePad()
	{
		int fingerId = -1;
		// 숨겨진 패드는 눌리지 않는다 (OnGUI 가 위치를 계산하지 않는다)
		bool visible = m_visibleGui
			&& !( m_invisibleWeb && Application.platform == RuntimePlatform.WindowsWebPlayer )
			&& !( m_invisiblePc && Application.platform == RuntimePlatform.WindowsPlayer );

		// 모바일
		foreach( Touch touch in Input.touches )
		{
			Vector2 touchPos = touch.position;
			// Touch positions have their origin at the bottom-left and GUI positions at the
			// top-left, so y is flipped.
			touchPos.y = Screen.height - touchPos.y;
			
			float dist = Vector2.Distance( touchPos, m_guiPos );
			// The first touch inside m_checkRadius takes the pad.
			if( visible && dist < m_checkRadius )
			{
				m_pos = touchPos - m_guiPos;
				fingerId = touch.fingerId;
				break;
			}
		}

		// pc
		if( fingerId == -1 && visible &&
		    Input.GetMouseButton( 0 ) )
		{
			Vector2 touchPos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
			touchPos.y = Screen.height - touchPos.y;
			float dist = Vector2.Distance( touchPos, m_guiPos );
			if( dist < m_checkRadius )
			{
				m_pos = touchPos - m_guiPos;
				// 0 here only marks that the mouse holds the pad.
				fingerId = 0;
			}
		}
		
		if( fingerId == -1 )
		{
			// After release the offset shrinks by m_damp each frame. With sync on, a full key adds
			// half of m_maxRadius each frame, so with damp 0.5 the offset settles at m_maxRadius.
			m_pos *= m_damp;

			if( m_syncUnityInput )
			{
				m_pos.x += Input.GetAxisRaw( m_inputAxisHorizontal ) * m_maxRadius * 0.5f;
				m_pos.y += -Input.GetAxisRaw( m_inputAxisVertical ) * m_maxRadius * 0.5f;
			}
		}

		// With maxRadius 100 and deadZone 10, an offset of (30, -40) has length 50. It becomes the
		// direction (0.3, 0, 0.4), and dragging up the screen gives positive z.
		m_pos = Vector2.ClampMagnitude( m_pos, m_maxRadius );
		if( m_pos.magnitude <= m_deadZone )
			m_pos = Vector2.zero;

		m_controlDir.x = m_pos.x;
		m_controlDir.y = 0.0f;
		m_controlDir.z = -m_pos.y;
		if( m_controlDir.sqrMagnitude < 0.00001f )
		{
			m_controlDir = Vector3.zero;
		}
		else
		{
			m_controlDir = m_controlDir.normalized * ( m_controlDir.magnitude / m_maxRadius );
		}

		Singleton<GameInput>.Instance.SetAxis( m_name, m_controlDir );
	}
	
	void OnEnable() {
		if( m_isButton == false )
		{
			// Writes zero only if a GameInput already exists.
			GameInput gameInput = FindObjectOfType<GameInput>();
			if( gameInput != null )
				gameInput.SetAxis( m_name, Vector3.zero );
		}
	}
	void OnDisable() {
		GameInput gameInput = FindObjectOfType<GameInput>();
		if( m_isButton == false && gameInput != null )
			gameInput.SetAxis( m_name, Vector3.zero );
	}
	
	void OnGUI()
	{
		if( m_visibleGui == false ) return;
		
		// WEB
		if( m_invisibleWeb && Application.platform == RuntimePlatform.WindowsWebPlayer ) return;
		
		// PC
		if( m_invisiblePc && Application.platform == RuntimePlatform.WindowsPlayer ) return;
		CalcCenterPosition( ref m_guiPos );
		
		if( m_isButton == false )
		{
			DrawTexture( m_guiPos, m_textureBack );
			DrawTexture( m_guiPos + m_pos, m_texture );
		}
		else
		{
			DrawButton( m_guiPos, m_texture );
		}
	}
	
	void CalcCenterPosition( ref Vector2 pos )
	{
		// m_center is an offset from the chosen edge, and m_textureBack is needed even in button
		// mode. For BottomRight on an 800x600 screen with center (20, 20) and a 100x100 texture,
		// the result is (680, 480).
		pos = m_center;
		
		float width  = m_textureBack.width;
		float height = m_textureBack.height;

		switch( m_pivot )
		{
		case Pivot.TopLeft:
			
			break;
			
		case Pivot.Top:
			pos.x += Screen.width / 2 + width;
			
			break;
			
		case Pivot.TopRight:
			pos.x = Screen.width - pos.x - width;
			
			break;
			
		case Pivot.Left:
			pos.y += Screen.height / 2;
			break;
			
		case Pivot.Center:
			pos.x += Screen.width / 2;
			pos.y += Screen.height / 2;
			
			break;
			
		case Pivot.Right:
			pos.x = Screen.width - pos.x - width;
			break;
			
		case Pivot.BottomLeft:
			pos.x += width;
			pos.y = Screen.height - pos.y - height;
			
			break;
			
		case Pivot.Bottom:
			pos.y = Screen.height - pos.y - height;
			
			break;
			
		case Pivot.BottomRight:
			pos.y = Screen.height - pos.y - height;
			pos.x = Screen.width - pos.x - width;
			
			break;
		}
	}
	
	void DrawTexture( Vector2 pos, Texture texture )
	{
		// Draws the texture centered on pos, scaled by m_imageScale.
		GUI.DrawTexture( new Rect( pos.x - texture.width * m_imageScale / 2, pos.y - texture.height * m_imageScale / 2, texture.width * m_imageScale, texture.height * m_imageScale ), texture);
	}
	
	void DrawButton( Vector2 pos, Texture texture )
	{
		// RepeatButton returns true on every GUI pass while it is held, so OnButton repeats.
		bool press = GUI.RepeatButton( new Rect( pos.x - texture.width * m_imageScale / 2, pos.y - texture.height * m_imageScale / 2, texture.width * m_imageScale, texture.height * m_imageScale ), texture);
		
		if( press ) OnButton();
	}
	
	public void OnButton()
	{
		Singleton<GameInput>.Instance.OnButton( m_name );
	}
}
