/*
 * Spawns named effects when an animation event calls Event_FX with a name. The first entry in
 * m_fxList with that name is used. Its prefab is created at the entry's target transform or at
 * this object, optionally rotated, parented and offset. The entry's sound is then played through
 * EventSounds, and a projectile effect gets this object's BattleObject as owner and is fired.
 * Names with no entry do nothing.
 */
using UnityEngine;
using System;

public class EventFX : MonoBehaviour
{
	[Serializable]	
	public class EventFXData
	{
		public string m_name;
		public bool m_isProjectile = false;
		public GameObject m_fxPrefab;
        public Transform m_targetTransform;
        public bool m_useLocalPosition = false;
        public Vector3 m_localPosition = Vector3.zero;
		public bool m_applyRotation;
		public bool m_attach;
		public float m_deleteTime;        
        public string m_soundName;
	}
    protected EventSounds m_eventSound = null; 
	public EventFXData[] m_fxList;
	// Use this for initialization
	void Start () {
        m_eventSound = GetComponent<EventSounds>();
	}
	void Event_FX(string name)
	{		
		OnFX(name);
	}

	void OnFX(string name)
	{
		foreach(EventFXData data in m_fxList)
		{
			if(name == data.m_name)
			{				
				// With no target transform set, the effect spawns at this object's own transform.
				Transform origin = (data.m_targetTransform != null ) ? data.m_targetTransform : transform;

				GameObject fx = Instantiate(data.m_fxPrefab, origin.position, (data.m_applyRotation) ? origin.rotation : Quaternion.identity) as GameObject;
				
                // attach
				if (data.m_attach)
					fx.transform.parent = origin;

                // local Position 
                if (data.m_useLocalPosition)
                    fx.transform.Translate(data.m_localPosition, transform);
                
                // sound
                PlaySoundFX(data);
				
                // projectile
				if(data.m_isProjectile)
				{
                    ProjectileBase projectile = fx.GetComponent<ProjectileBase>();
                    if (projectile != null)
                    {
                        projectile.m_owner = GetComponent<BattleObject>();
                        projectile.StartFire();
                    }
				}
				// Later entries with the same name are never spawned.
				return;
			}
		}
		return;
	}
    void PlaySoundFX(EventFXData data)
    {
        if (string.IsNullOrEmpty(data.m_soundName))
            return;

        // The sound is skipped if this object has no EventSounds.
        if (m_eventSound != null)
        {
            m_eventSound.ReceiveEvent(data.m_soundName, transform.position);
        }
    }
}
