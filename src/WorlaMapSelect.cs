/*
 * Drives one stage marker on the world map. Init sets its lock and clear visuals from m_stageInfo,
 * so it must run after that field is assigned. A click either rejects a locked stage or records
 * the stage as current and notifies listeners, and a drag pans the shared camera target.
 */
using UnityEngine;

public class WorlaMapSelect : MonoBehaviour 
{
	public	StageInfo		m_stageInfo;
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Init()
	{
		GameObject clear = transform.FindChild("Quad(Clear)").gameObject;
		GameObject lockblock = transform.FindChild("Quad(Lock)").gameObject;
		TextMesh		stateText = transform.FindChild("Text(State)").gameObject.GetComponent<TextMesh>();
		LocalizedTextMesh locState = transform.FindChild("Text(State)").gameObject.GetComponent<LocalizedTextMesh>();
		
		// Lock is checked before clear, so a locked stage never shows its clear mark.
		if( m_stageInfo.m_lock == true )
		{
			clear.SetActive( false );
			lockblock.SetActive( true );
			locState.SetKey( "SelectMap/Locked" );
		}
		else if( m_stageInfo.m_clear == true )
		{
			lockblock.SetActive( false );
			clear.SetActive( true );
			
			stateText.color = Color.blue;
			locState.SetKey( "SelectMap/Completed" );
		}
		else
		{
			lockblock.SetActive( false );
			clear.SetActive( false );
			stateText.text = "";
		}
	}
	
	void OnClick()
	{
		if( m_stageInfo.m_lock == true )
		{
			TweenScale	scale = GetComponentInChildren<TweenScale>();
			scale.ResetToBeginning();
			scale.PlayForward();
			
			MasterAudio.PlaySound("Cannot");
			return;
		}

		// The current scene and stage are set before the broadcasts, so any receiver already sees
		// the new selection.
		Game.CurrentSceneName = m_stageInfo.m_sceneName;
		Game.CurrentStage = m_stageInfo.m_id;
		
		PlayMakerFSM.BroadcastEvent("BUTTON/SELECT");
		
		MasterAudio.PlaySound("OpenWindow");
		NGUITools.Broadcast("ClickStage", m_stageInfo);
	}
	
	private void OnDrag(Vector2 delta)
	{
		// Dragging right moves the target left, scaled by frame time.
		WorldMap.m_targetCamPos.x -= delta.x * Time.deltaTime;
	}
}
