/*
 * Shows a dialog for buying or upgrading one CharacterPlayerInfo and charges gold for it. Show
 * hands off to the scene's single instance. Its Setup fills the panel with a level range for a
 * character that is not owned, or with current-to-next values for one that is, and it picks which
 * buttons appear. The buy and upgrade handlers check the gold stored under "GoldCube", deduct the
 * cost, update the character, save, and open MessageBox with a callback name. After an upgrade,
 * each OK in MessageBox calls OnLevelUpInfo again, which shows the eight stats one dialog at a
 * time and then broadcasts SetupCharacterPlayer.
 */
using UnityEngine;

public class BuyMessageBox : MonoBehaviour
{
	/// <summary>
	/// Set by Setup; both click handlers return without doing anything while it is null.
	/// </summary>
	public	CharacterPlayerInfo		m_info = null;
	
	/// <summary>
	/// Cost of the next level, computed in Setup for owned characters and charged later by
	/// OnClickUpgradeButton.
	/// </summary>
	private int						m_upgradeCost = 0;
	/// <summary>
	/// Index of the next stat OnLevelUpInfo will show; -1 means the texts must be rebuilt first,
	/// and 8 means every stat has been shown.
	/// </summary>
	private int						m_levelupInfo = -1;
	/// <summary>
	/// One change text per stat, in the same order as the key table in OnLevelUpInfo; an entry is
	/// empty when that stat does not change.
	/// </summary>
	private string[]				m_levelupText = null;
	
	/// <summary>
	/// Assigned in Awake; Show dereferences it, so an instance must have woken before Show is
	/// called.
	/// </summary>
	public	static BuyMessageBox	Instance = null;
	
	//---------------------------------
	
	public	static	void	Show( CharacterPlayerInfo info, bool upgrade=false )
	{
		Instance.Setup( info, upgrade );
	}
	
	//-------
	
	private	void	SetValueText( GameObject obj, string nodeName, CharacterPlayerInfo.ParameterFloat p, int maxLv )
	{
		UILabelFormat label = Util.Node.FindChildComponent<UILabelFormat>( obj, nodeName );
		// Shows the stat as a range from its level-0 value to its maxLv value, through the label's
		// m_format.
		label.TextFormat( p.GetValue(0, maxLv), "~", p.GetValue(maxLv, maxLv) );
	}
	
	//-------
	
	private	void	SetLevelUpValueText( GameObject obj, string nodeName, CharacterPlayerInfo.ParameterFloat p, int curLV, int maxLv )
	{
		UILabelFormat label = Util.Node.FindChildComponent<UILabelFormat>( obj, nodeName );
		
		// At max level, or when the next level brings no change, only the current value is shown,
		// through m_format2; otherwise m_format receives the current value, an arrow and the next
		// value.
		if( curLV >= maxLv )
		{
			label.TextFormat2( p.GetValue(curLV, maxLv) );
		}
		else
		{
			float curV = p.GetValue(curLV, maxLv);
			float nextV = p.GetValue(curLV+1, maxLv);
			
			if( curV == nextV )
			{
				label.TextFormat2( p.GetValue(curLV, maxLv) );
			}
			else
			{
				label.TextFormat( p.GetValue(curLV, maxLv), " ▶ ", p.GetValue(curLV+1, maxLv) );
			}
		}
	}
	
	//-------

	private	void	Setup( CharacterPlayerInfo info, bool bUpgrade )
	{
		GameObject panel = Util.Node.FindChild( gameObject, "Panel" );
		
		m_info = info;

		// Buy and Upgrade are never shown together; Ok is turned on below only for an owned
		// character that is already at max level.
		Util.Node.FindChild( panel, "Button(Buy)" ).SetActive( !bUpgrade );
		Util.Node.FindChild( panel, "Button(Upgrade)" ).SetActive( bUpgrade );
		Util.Node.FindChild( panel, "Button(Ok)" ).SetActive( false );
		Util.Node.FindChild( panel, "Button(Close)" ).SetActive( true );

		Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Title)" ).SetKey( info.m_nameId );
		Util.Node.FindChildComponent<UILabel>( panel, "Label(Price)" ).text = string.Empty + info.m_price;
		
		Util.Node.FindChildComponent<UISprite>( panel, "Sprite(Port)" ).spriteName = info.m_iconName;
		
		Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(CharInfo)" ).SetKey( info.m_commentId );

		//--------
		
		CharacterPlayerInfo.Parameter	p = info.m_parameters;
		int		curLevel = info.m_level;
		int		maxLv = p.m_maxLv;
				
		// m_level and m_maxLv are zero-based, so shown levels add 1: with maxLv 9, a character
		// that is not owned shows "1 ~ 10".
		if( info.m_have == false )
		{
			Util.Node.FindChildComponent<UILabelFormat>( panel, "Label(lvV)" ).TextFormat( "1", "~", maxLv+1 );
			
			SetValueText( panel, "Label(hpV)", p.m_hp, maxLv );
			SetValueText( panel, "Label(atkV)", p.m_atk, maxLv );
			SetValueText( panel, "Label(moveV)", p.m_moveSpeed, maxLv );
			SetValueText( panel, "Label(turnV)", p.m_turnSpeed, maxLv );
			SetValueText( panel, "Label(jumpV)", p.m_jumpPower, maxLv );
			SetValueText( panel, "Label(slopeV)", p.m_slopeAngle, maxLv );
			SetValueText( panel, "Label(gcdistV)", p.m_itemDistance, maxLv );
			SetValueText( panel, "Label(bonusV)", p.m_goldBonus, maxLv );
		}
		else
		{
			UILabelFormat label = Util.Node.FindChildComponent<UILabelFormat>( panel, "Label(lvV)" );
			// At max level, Ok replaces Close and Upgrade so no upgrade can be started; for
			// example, level 9 with maxLv 9 shows 10 with a MAX tag.
			if( curLevel >= maxLv )
			{
				label.Text = ( curLevel+1 ) + "([0055FF]MAX[-])";
				Util.Node.FindChild( panel, "Button(Ok)" ).SetActive( true );
				Util.Node.FindChild( panel, "Button(Close)" ).SetActive( false );
				Util.Node.FindChild( panel, "Button(Upgrade)" ).SetActive( false );
			}
			else
			{
				label.TextFormat( curLevel+1, " ▶ ", curLevel+2 );
			}
		
			SetLevelUpValueText( panel, "Label(hpV)", p.m_hp, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(atkV)", p.m_atk, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(moveV)", p.m_moveSpeed, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(turnV)", p.m_turnSpeed, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(jumpV)", p.m_jumpPower, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(slopeV)", p.m_slopeAngle, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(gcdistV)", p.m_itemDistance, curLevel, maxLv );
			SetLevelUpValueText( panel, "Label(bonusV)", p.m_goldBonus, curLevel, maxLv );
			
			// The cost is read at the current level and kept for OnClickUpgradeButton.
			m_upgradeCost = p.m_upgradeCost.GetValueInt( curLevel, maxLv );
			Util.Node.FindChildComponent<UILabel>( panel, "Label(UpgradePrice)" ).text = string.Empty + m_upgradeCost;
		}
		
		//--------
		
		panel.SetActive(true);

		// Each tween is started and then rewound, so the opening animation plays again from its
		// first frame every time the panel is shown.
		UITweener[] tweeners = panel.GetComponents<UITweener>();
		
		foreach( UITweener tw in tweeners)
		{
			tw.PlayForward();
			tw.ResetToBeginning();
		}
	}
	
	void Awake()
	{
		// Setting Instance in Awake makes it available before any Start runs; Start sets it again.
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	//--------
	
	public void	OnClickBuyButton()
	{
		if( m_info == null )
		{
			return;
		}

		// Gold is read from Util.SecurePlayerPrefs under "GoldCube". If there is too little, a
		// yes/no box offers the shop, and Yes broadcasts OnBuyGoldCube.
		int nowGold = Util.SecurePlayerPrefs.GetInt( "GoldCube" );
		
		if( nowGold < m_info.m_price )
		{
			MessageBox.Show( "Msg/NotGold", "Msg/GotoGoldShop", new string[] {"Button/Yes", "OnBuyGoldCube", "Button/No", string.Empty} );
			return;
		}

		Util.Analytics.LogEvent( "Character", "Buy", m_info.m_nameId );

		nowGold -= m_info.m_price;
		Util.SecurePlayerPrefs.SetInt( "GoldCube", nowGold );
		
		// Ownership is saved through DataTableCharacterPlayer before the thank-you box opens; that
		// box's OK broadcasts SetupCharacterPlayer, which rebuilds the character list.
		m_info.m_have = true;
		DataTableCharacterPlayer.SaveUserData();
		
		string buyText = string.Format( Util.Localization.GetTextValue( "Msg/GetCharacter" ), Util.Localization.GetTextValue( m_info.m_nameId ) );
		MessageBox.Show( buyText, "Msg/ThankYou", new string[]{"OK","SetupCharacterPlayer"} );
	}

	//--------
	
	public void	OnClickUpgradeButton()
	{
		if( m_info == null )
		{
			return;
		}
		
		int nowGold = Util.SecurePlayerPrefs.GetInt( "GoldCube" );
		
		if( nowGold < m_upgradeCost )
		{
			MessageBox.Show( "Msg/NotGold", "Msg/GotoGoldShop", new string[] {"Button/Yes", "OnBuyGoldCube", "Button/No", string.Empty} );
			return;
		}

		Util.Analytics.LogEvent( "Character", "Upgrade", m_info.m_nameId );

		nowGold -= m_upgradeCost;
		Util.SecurePlayerPrefs.SetInt( "GoldCube", nowGold );
		
		// After the increment, m_level equals the old shown level, so an upgrade from zero-based
		// level 2 shows "LV 3 ▶ 4".
		m_info.m_level += 1;
		DataTableCharacterPlayer.SaveUserData();
		
		string oldLevelText = "LV " + m_info.m_level + " ▶ " + "[FFFF00]" + ( m_info.m_level + 1 ) + "[-]";
		
		// Resetting to -1 makes the next OnLevelUpInfo call, triggered by this box's OK, rebuild
		// the stat texts.
		m_levelupInfo = -1;
		
		MessageBox.Show( "Msg/UpgradeComplete", oldLevelText, new string[]{"OK", "OnLevelUpInfo"} );
	}
	
	/// <summary>
	/// Returns "now ▶ next" for one stat between curLevel and curLevel+1, or an empty string when
	/// the two values are approximately equal.
	/// </summary>
	private	string	GetLevelUpParamText( CharacterPlayerInfo.ParameterFloat param, int curLevel )
	{
		float nowV = param.GetValue(curLevel, m_info.m_parameters.m_maxLv );
		float nextV = param.GetValue( curLevel+1, m_info.m_parameters.m_maxLv );
		
		if( Mathf.Approximately( nowV, nextV ) == false )
		{
			return string.Empty + nowV + " ▶ " + "[FFFF00]" + nextV + "[-]";
		}
		
		return string.Empty;
	}
	
	public void OnLevelUpInfo()
	{
		if( m_levelupInfo == -1 )
		{
			// The texts are built once per upgrade from the level before it (m_level - 1), because
			// m_level has already been incremented.
			m_levelupText = new string[8];
			
			int curLevel = m_info.m_level - 1;
			
			m_levelupText[0] = GetLevelUpParamText( m_info.m_parameters.m_hp, curLevel );
			m_levelupText[1] = GetLevelUpParamText( m_info.m_parameters.m_atk, curLevel );
			m_levelupText[2] = GetLevelUpParamText( m_info.m_parameters.m_moveSpeed, curLevel );
			m_levelupText[3] = GetLevelUpParamText( m_info.m_parameters.m_turnSpeed, curLevel );
			m_levelupText[4] = GetLevelUpParamText( m_info.m_parameters.m_jumpPower, curLevel );
			m_levelupText[5] = GetLevelUpParamText( m_info.m_parameters.m_slopeAngle, curLevel );
			m_levelupText[6] = GetLevelUpParamText( m_info.m_parameters.m_itemDistance, curLevel );
			m_levelupText[7] = GetLevelUpParamText( m_info.m_parameters.m_goldBonus, curLevel );
			
			m_levelupInfo = 0;
		}
		
		// 全コメント表示終了
		if( m_levelupInfo == 8 )
		{
			Util.Message.Broadcast( "SetupCharacterPlayer" );
			return;
		}
		
		// This order must match the indices filled into m_levelupText above.
		string[]		textTable = {"Stat/HP", "Stat/Attack", "Stat/MoveSpeed", "Stat/TurnSpeed", "Stat/Jump", "Stat/Slope", "Stat/ItemDist", "Stat/GoldBonus" };
		string	message = string.Format( Util.Localization.GetTextValue("Stat/Increased"), Util.Localization.GetTextValue(textTable[m_levelupInfo]) );

		string value = m_levelupText[m_levelupInfo];
		
		// 変化無しはスキップ
		if( string.IsNullOrEmpty( value ) )
		{
			m_levelupInfo += 1;
			OnLevelUpInfo();
			return;
		}
		
		// This box's OK calls the method again, which then shows the next stat.
		MessageBox.Show( message, value, new string[]{ "OK", "OnLevelUpInfo" } );
		
		m_levelupInfo += 1;
	}
	
	//--------
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void OnBuyGoldCube()
	{
		// Goes to the shop by sending OnClick to the scene object named "Button(GoldCube)".
		GameObject go = GameObject.Find( "Button(GoldCube)" );
		go.SendMessage( "OnClick" );
	}
}
