/*
 * Opens and closes a window using its TweenScale, and passes select or cancel on as PlayMaker
 * events. Close only plays the scale tween in reverse and does not deactivate the object.
 */
using UnityEngine;

public class WindowCharacterSelect : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UIEvent_Close()
	{
		TweenScale tween = GetComponent<TweenScale>();
		tween.PlayReverse();

	}

	public void UIEvent_Show()
	{
		gameObject.SetActive(true);
		TweenScale tween = GetComponent<TweenScale>();
		tween.PlayForward();
	}
	
	public void UIEvent_SelectOK()
	{
		PlayMakerFSM.BroadcastEvent("SELECT_SPIDER");
	}
	
	public void UIEvent_SelectCancel()
	{
		PlayMakerFSM.BroadcastEvent("SELECT_CANCEL");
	}
}
