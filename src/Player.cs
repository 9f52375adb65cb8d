/*
 * Registers itself as the static CurrentPlayer on Awake, and clears it on destroy only if it is
 * still the current one. It can load stats for m_charId from DataTableCharacterPlayer and pass
 * them to BattleObject, MovingObject and ItemGather, then broadcast a UI update. Start adds the
 * shadow prefab when no child Projector exists. Gold-cube and death messages update saved gold and
 * raise a PlayMaker event.
 */
using UnityEngine;

[RequireComponent( typeof( BattleObject) )]
[RequireComponent( typeof( MovingObject) )]
public class Player : MonoBehaviour
{
	public bool				m_bNeedSetupTable = true;

	public int				m_level;
	public int				m_maxHP;
	public int				m_atk;
	public float			m_mov;
	public float			m_turn;
	public float			m_jump;
	public float			m_slop;
	public float			m_itemDist;
	public int				m_goldBonus;
	public int				m_upCost;

	public string			m_charId;
	public CharacterPlayerInfo.Parameter 
							m_param;

	static public Player	CurrentPlayer = null;

	public string CharID { 
		// Refreshes only m_param. The other stats are not reloaded.
		set { m_charId = value; m_param = GetCharParameterInfo(); }
	}

	// Use this for initialization
	void Awake() {
		// The last Player to Awake replaces any earlier one.
		CurrentPlayer = this;

		// 테이블 정보로 수정.
		if( m_bNeedSetupTable )
			SetupByDataTable();
	}
	void Start() {
		SetupShadow();
	}

	void OnDestroy() {
		if( CurrentPlayer == this )
			CurrentPlayer = null;
	}
	
	void SetupShadow() {
		Projector proj = GetComponentInChildren<Projector>();
		if( proj == null )
		{
			DataTableCharacterPlayer character = FindObjectOfType<DataTableCharacterPlayer>();
			Util.Node.AddChild( gameObject, character.m_shadowPrefab );
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	CharacterPlayerInfo.Parameter GetCharParameterInfo()
	{
		CharacterPlayerInfo playerInfo = DataTableCharacterPlayer.GetCharacterPlayerInfo( m_charId );
		if( playerInfo == null )
		{
			return null;
		}

		return playerInfo.m_parameters;
	}

	// Load
	void SetupByDataTable()
	{
		// data query
		CharacterPlayerInfo playerInfo = DataTableCharacterPlayer.GetCharacterPlayerInfo( m_charId );
		// An unknown id leaves the values set in the Inspector unchanged.
		if( playerInfo == null )
		{
			return;
		}

		// Set value
		m_level = playerInfo.m_level;
		float hp = playerInfo.HP;
		float atk = playerInfo.Atk;
		// The stored stats are truncated, so 99.7 HP becomes 99, while BattleObject gets the float
		// as it is.
		m_maxHP = (int)hp;
		m_atk = (int)atk;
		m_mov = playerInfo.MoveSpeed;
		m_turn = playerInfo.TurnSpeed;
		m_jump = playerInfo.JumpPower;
		m_slop = playerInfo.SlopeAngle;
		m_itemDist = playerInfo.ItemDistance;
		m_goldBonus = playerInfo.GoldBonus;
		m_upCost = playerInfo.UpgradeCost;
		m_param = playerInfo.m_parameters;

		// 레이어마다 구현방법이 다를껏 같아서 각각의 레이어 컨텐츠에서 구현하기로했다.
		BattleObject battle_obj = GetComponent<BattleObject>();
		if( battle_obj )
		{
			battle_obj.m_info.m_hp.SetDefaultValue( hp, 0 );
			battle_obj.m_info.m_atk.SetDefaultValue( atk, 0 );
		}

		MovingObject move_obj = GetComponent<MovingObject>();
		if( move_obj )
		{
			move_obj.m_data.m_moveSpeed = m_mov;
			move_obj.m_data.m_turnSpeed = m_turn;
			move_obj.m_data.m_jumpPower = m_jump;
			move_obj.m_data.m_slopeLimit = m_slop;
		}

		ItemGather itemGather = GetComponentInChildren<ItemGather>( );
		if( itemGather != null )
		{
			itemGather.ChangeColliderRadius( m_itemDist );
		}

		Util.Message.BroadcastOnUpdateUI();
	}

	void PlayTween( GameObject obj )
	{
		if( obj == null )
			return;

		UITweener[] tweeners = obj.GetComponentsInChildren<UITweener>();
		foreach( UITweener tweener in tweeners )
		{
			tweener.ResetToBeginning();
			tweener.Play( true );
		}
	}

	void OnGoldCube()
	{
		int n = Util.SecurePlayerPrefs.GetInt( "GoldCube", 0 );
		// Each cube adds the bonus plus one, so a bonus of 2 adds 3 to the saved total.
		n += m_goldBonus + 1;
		Util.SecurePlayerPrefs.SetInt( "GoldCube", n );

		Util.Message.BroadcastOnUpdateUI();

		// 황금큐브 획득창 수정
		GameObject gold_cube_label = GameObject.Find( "GoldCubeLabel" );
		if( gold_cube_label != null )
		{
			PlayTween( gold_cube_label );
			PlayTween( GameObject.Find( "GoldCubeUI" ) );

			UILabel label = gold_cube_label.GetComponent<UILabel>();
			if( label != null )
			{
				// The label shows the new saved total.
				label.text = "" + n;
			}
		}
	}

	void OnCharDied()
	{
		PlayMakerFSM.BroadcastEvent( "PLAYER/DIE" );
	}
}
