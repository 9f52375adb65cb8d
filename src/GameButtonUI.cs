using UnityEngine;

/// <summary>
/// ゲームボタン
/// </summary>
public class GameButtonUI : MonoBehaviour 
{
	
	public int m_actionIndex ;
	public string m_name;
	private string m_text;
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// ボタンイベント
	/// </summary>
	/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
	private void OnPress(bool isPressed)
	{
		if(enabled )
		{
			if(isPressed)
			{
				Singleton<GameInput>.Instance.OnButton(m_name );
			}
		}
	}

	/// <summary>
	/// 有効になった時
	/// </summary>
	private void OnEnable()
	{


		if(Player.CurrentPlayer !=null )
		{
			OnPlayerSelected(Player.CurrentPlayer.gameObject);
		}
	}
	
	private void SetShow(bool show)
	{
		UIWidget[] widgets =   this.gameObject.GetComponentsInChildren<UIWidget>();
		
		foreach(UIWidget w in widgets)
		{
			w.enabled = show;
		}
	}
	
	void OnPlayerSelected( GameObject playerGO)
	{

		//ボタンがないなら(表示  -1)
		if(m_actionIndex == -1 )
		{
			return;
		}
		
		Player p = playerGO.GetComponent<Player>();

		//プレイヤがいないなら非表示
		if(p == null )
		{
			SetShow(false);
			return;			
		}
		
		//プレイヤのアクションがすくないなら非表示
		if(p.m_param.m_action.Length <= m_actionIndex )
		{
			SetShow(false);
			return;
		}
		
		SetShow(true);

		
		UILabel label = GetComponentInChildren<UILabel>();

		m_text = p.m_param.m_action[m_actionIndex];

		label.text = m_text;
	}
}
