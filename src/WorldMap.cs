/*
 * Builds and runs the world-map screen. Start loads stage and character user data and picks the
 * current stage. It then, in order, spawns one marker per named stage, places the cursor and
 * camera on the current stage, spawns the selected character model at "Player", and fills the
 * character grid. Each frame the main camera springs toward the static m_targetCamPos, which drag
 * handlers on markers and scroll objects shift, and a target outside m_camMinX to m_camMaxX is
 * eased back. SetupCharacterPlayer and ClickStage are reached by broadcast message names.
 */
using UnityEngine;

public class WorldMap : MonoBehaviour
{
	//-------------------
	// inspector field
	
	public	Vector3			m_originPos = Vector3.zero;
	/// <summary>
	/// Horizontal spacing between stages; a stage's x is its id times this value.
	/// </summary>
	public	float			m_distance = 3.0f;
	public	float			m_springStrength = 10.0f;
	public	float			m_mouseMoveScale = 0.1f;
	public	float			m_touchMoveScale = 0.01f;
	public	float			m_maxSpeed = 0.1f;
	public	Vector3			m_cursorPos = Vector3.zero;
	private	DataTableStage		m_stageTable = null;
	private	DataTableCharacterPlayer m_characterTable = null;
	public	UILabel			m_stageNameLabel;
	public  UIGrid          m_characterGrid;
	public	GameObject		m_stagePrefab = null;
	public	GameObject		m_characterUI = null;
	public	float			m_height = 0.0f;
	
	/// <summary>
	/// Static so that drag handlers on other objects can pan the camera without a reference to this
	/// component.
	/// </summary>
	public	static Vector3	m_targetCamPos = Vector3.zero;
	public	float			m_camMinX = 0.0f;
	/// <summary>
	/// Overwritten in SetupMap with Game.LastStage * m_distance.
	/// </summary>
	public	float			m_camMaxX = 25.0f;
	public	GameObject		m_updateText = null;

	
	//-------------------
	// private field
	
	private int m_currentStageIndex = 0;
	
	//--------
	
	void Start ()
	{	
		m_stageTable = GameObject.FindObjectOfType<DataTableStage>();
		m_characterTable = GameObject.FindObjectOfType<DataTableCharacterPlayer>();
		
		m_targetCamPos = Camera.main.transform.position;
		
		m_stageTable.LoadUserData();
		DataTableCharacterPlayer.LoadUserData();
		
		m_currentStageIndex = 0;
		
		// Leaves the id of the last named stage, in table order, that is cleared or unlocked, or 0
		// if there is none; CreateMapCube reads this value before SetupCursor recomputes it the
		// same way.
		foreach( StageInfo info in m_stageTable.m_info )
		{
			if( string.IsNullOrEmpty( info.GetName() ) == true )
				continue;
			
			if( info.m_clear == true || info.m_lock == false )
			{
				m_currentStageIndex = info.m_id;
			}
		}

		// Order matters: SetupMap writes each stage's map position, which SetupCursor then reads.
		SetupMap();
		SetupCursor();
		UpdatePlayerPositionObject();
		SetupCharacterPlayer();
	}
	
	//--------
	
	void LoadStageState()
	{
		
	}
	
	//--------
	
	void Update ()
	{
		// SpringLerp eases the camera toward the target at a rate set by m_springStrength and the
		// frame time.
		Camera.main.transform.position = NGUIMath.SpringLerp( Camera.main.transform.position, m_targetCamPos, m_springStrength, Time.deltaTime );
		
		CheckCameraOut();
	}
	
	//-------------------------
	// public functions
	
	public string GetStageSceneName( int index )
	{
		foreach( StageInfo info in m_stageTable.m_info)
		{
			if( info.m_id == index )
				return info.m_sceneName;
		}
		
		// An unknown id returns the literal string "null", not a null reference.
		return "null";
	}
	
	//-------------------------
	// private functions
	
	private bool CheckTouchMove()
	{
		// Only the first touch is used; its horizontal delta is scaled and clamped to ±m_maxSpeed
		// before it moves the target.
		foreach (Touch touch in Input.touches)
		{
			float speed = Mathf.Clamp( touch.deltaPosition.x * m_touchMoveScale, -m_maxSpeed, m_maxSpeed );
			m_targetCamPos.x -= speed;

			return true;
		}
		
		return false;
	}
	
	// マウスでスクロール（未使用）
	private bool CheckMouseMove()
	{
		float delta = Input.GetAxis( "Mouse X" );
		float speed = Mathf.Clamp( delta * m_mouseMoveScale, -m_maxSpeed, m_maxSpeed );
		
		if( Input.GetMouseButton( 0 ) && delta != 0.0f )
		{
			m_targetCamPos.x -= speed;
		}
		
		return false;
	}
	
	// カメラはみ出しの判定
	void CheckCameraOut()
	{
		// A target past an edge is eased back instead of snapped, so it can pass the edge briefly
		// before returning.
		if( m_targetCamPos.x < m_camMinX )
		{
			m_targetCamPos.x = NGUIMath.SpringLerp( m_targetCamPos.x, m_camMinX, m_springStrength, Time.deltaTime );
		}
		
		if( m_targetCamPos.x > m_camMaxX )
		{
			m_targetCamPos.x = NGUIMath.SpringLerp( m_targetCamPos.x, m_camMaxX, m_springStrength, Time.deltaTime );
		}
	}
	
	//--------
	
	void SetupMap()
	{
		foreach( StageInfo info in m_stageTable.m_info )
		{
			if( string.IsNullOrEmpty( info.GetName() ) == true )
				continue;
			
			CreateMapCube( info );
		}
		
		// With m_distance 3 and LastStage 10, the camera can pan to x 30, and the update text is
		// moved to that right edge.
		m_camMaxX = Game.LastStage * m_distance;
		Vector3 pos = m_updateText.transform.position;
		pos.x = m_camMaxX;
		m_updateText.transform.position = pos;
		
	}
	
	//--------
	
	void SetupCharacterPlayer()
	{
		Util.Node.DeleteAllChild( m_characterGrid.gameObject );

		// Only entries with an id get a UI; the one whose m_index matches the saved current
		// character is selected after all of them are created.
		int currentIndex = DataTableCharacterPlayer.CurrentCharacter;
		CharacterSelectUI selectedUi = null;
		
		foreach( CharacterPlayerInfo info in m_characterTable.m_info)
		{
			if( string.IsNullOrEmpty( info.m_id ) == true )
				continue;

            GameObject obj = NGUITools.AddChild( m_characterGrid.gameObject, m_characterUI );
            CharacterSelectUI ui = obj.GetComponent<CharacterSelectUI>();
            ui.SetupUI( info );
            
            if (currentIndex == info.m_index)
            {
                selectedUi = ui;
            }
		}

		selectedUi.OnClickSelect();

		// repositionNow makes the grid lay out its new children.
		m_characterGrid.repositionNow = true;
		
		Util.Message.BroadcastOnUpdateUI();
	}

	//--------
	
	void UpdatePlayerPositionObject()
	{
		GameObject source = GameObject.Find( "Player" );
		Util.Node.DeleteAllChild( source );
		
		// The spawned model replaces any earlier children of "Player", is shown at half scale, and
		// gets the character's world-map state machine when both the behaviour and the machine
		// exist.
		GameObject g = Instantiate( DataTableCharacterPlayer.GetCurrentCharacterPrefab(), source.transform.position, source.transform.rotation) as GameObject;
		g.transform.localScale = Vector3.one * 0.5f;
		
		CharacterPlayerInfo info = DataTableCharacterPlayer.GetCurrentCharacterPlayerInfo();
		StateMachine.StateMachineBehaviour b = Util.Node.GetComponentTry<StateMachine.StateMachineBehaviour>( g );
		
		if( b != null && info.m_worldMapStateMachine != null )
		{
			b.SetStateMachine( info.m_worldMapStateMachine );
		}

		Light[] lights = g.GetComponentsInChildren<Light>();
		
		foreach( Light l in lights)
			l.enabled = false;
		
		g.transform.parent = source.transform;
		
		GameObject target = GameObject.Find( "Position" );
		
		// The name and stage texts under the cursor follow the model's position.
		FollowTextUI ui = Util.Node.FindChildComponent<FollowTextUI>( target, "CurText(Name)" );
		ui.m_target = g.transform;

		ui = Util.Node.FindChildComponent<FollowTextUI>( target, "CurText(Stage)" );
		ui.m_target = g.transform;
	}
	
	//--------
	
	void SetupCursor()
	{
		m_currentStageIndex = 0;
		StageInfo stageInfo = null;
		
		foreach( StageInfo info in m_stageTable.m_info )
		{
			if( string.IsNullOrEmpty( info.GetName() ) == true )
				continue;
			
			if( info.m_clear == true || info.m_lock == false )
			{
				stageInfo = info;
				m_currentStageIndex = info.m_id;
			}
		}
		
		GameObject cursor = GameObject.Find( "Position" );
		
		
		Vector3 pos = Vector3.zero;
		
		pos.x = stageInfo.m_mapX;
		// The cursor sits 5 units above the stage, and the camera target takes only its x.
		pos.y = stageInfo.m_mapY + 5.0f;
		pos.z = stageInfo.m_mapZ;
		
		m_targetCamPos.x = pos.x;
		
		cursor.transform.position = pos;
		
		LocalizedTextMesh mesh = Util.Node.FindChildComponent<LocalizedTextMesh>( cursor, "CurText(Name)" );
		mesh.localizedKey = stageInfo.m_name;
		
		TextMesh stageMesh = Util.Node.FindChildComponent<TextMesh>( cursor, "CurText(Stage)" );
		stageMesh.text = stageInfo.m_id.ToString();
	}
	
	//--------
	void CreateMapCube( StageInfo info )
	{
		GameObject g = CreateGameObject( info.GetType() );
		
		// Positions are written back into the StageInfo, which SetupCursor reads; for example, id
		// 4 with m_distance 3 gives x 12, and y becomes m_height plus the stored y.
		info.m_mapX = info.m_id * m_distance;
		info.m_mapY = m_height + info.m_mapY;
		
		Vector3 pos = new Vector3( info.m_mapX, info.m_mapY, info.m_mapZ );
		g.transform.position = pos;
		g.name = "Stage" + info.m_id;
		
		// The current stage's marker leaves its own name and number texts unset, because the
		// cursor texts show them instead.
		if( m_currentStageIndex != info.m_id )
		{
			LocalizedTextMesh mesh = Util.Node.FindChildComponent<LocalizedTextMesh>( g, "Text(Name)" );
			mesh.localizedKey = info.m_name;
			TextMesh stageMesh = Util.Node.FindChildComponent<TextMesh>( g, "Text(Stage)" );
			stageMesh.text = info.m_id.ToString();
		}
		
		WorlaMapSelect select = g.GetComponentInChildren<WorlaMapSelect>();
		select.m_stageInfo = info;
		select.Init();
	}
	
	GameObject CreateGameObject( System.Type type )
	{
		// Every stage is made from m_stagePrefab; the type argument does not choose a prefab.
		return Instantiate( m_stagePrefab ) as GameObject;
	}
	
	/// <summary>
	/// Receives the "ClickStage" broadcast from WorlaMapSelect and shows the chosen stage's name in
	/// the label.
	/// </summary>
	private void ClickStage( StageInfo info )
	{
		m_stageNameLabel.text = "Stage " + info.m_id + " " +  info.GetName();
	}
}
