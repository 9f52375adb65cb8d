/*
 * Broadcasts the set PlayMaker event, and logs it, on a mouse press or an OnClick message.
 */
using UnityEngine;

public class PMEventTouch : MonoBehaviour {
	public string m_fsmEventName;

	void OnMouseDown() {
		PlayMakerFSM.BroadcastEvent( m_fsmEventName );
		Debug.Log( "PMEventTouch : " + m_fsmEventName );
	}

	void OnClick() {
		PlayMakerFSM.BroadcastEvent( m_fsmEventName );
		Debug.Log( "PMEventTouch : " + m_fsmEventName );
	}
}
