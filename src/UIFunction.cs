using UnityEngine;

public class UIFunction : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//---
	
	public void UIShow()
	{
		gameObject.SetActive( true );
	}
	
	//---
	
	public void UIHide()
	{
		gameObject.SetActive( false );
	}
}
