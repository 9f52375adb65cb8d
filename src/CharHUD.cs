/*
 * Spawns a floating-text prefab under the HUD root that follows m_target and shows damage numbers
 * in red, or removes itself if there is no HUD root.
 */
using UnityEngine;

public class CharHUD : MonoBehaviour {

	public GameObject m_prefab = null;
	public Transform m_target = null;
	private HUDText m_text = null;

	// Use this for initialization
	void Start () 
	{
		if(HUDRoot.go == null)
		{
			Destroy(this);
			return;
		}
		GameObject go = NGUITools.AddChild( HUDRoot.go, m_prefab );

		m_text = go.GetComponent<HUDText>();
		UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
		
		follow.target = m_target;


	}


	public void AddDamage(int value)
	{
		
		m_text.Add( value.ToString()  ,Color.red ,1);

	}

}
