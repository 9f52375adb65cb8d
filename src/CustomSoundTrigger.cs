/*
 * Sends a named custom sound event, with this object's position, to the EventSounds component
 * cached in Start. If that component is missing, the event is ignored.
 */
using UnityEngine;

public class CustomSoundTrigger : MonoBehaviour {


    private EventSounds m_eventSound;
    

    public CustomSoundTrigger() { }

    void Start() {

        m_eventSound = GetComponent<EventSounds>();
     

    }

    void OnCustomSoundEvent( string name )
    {
        if( m_eventSound != null )
        {
            m_eventSound.ReceiveEvent(name,transform.position);
        }
    }
}
