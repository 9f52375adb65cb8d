/*
 * Drives lift sounds from rigidbody speed. Crossing the start threshold plays an ambient loop and
 * a start sound, whose SoundFinished event starts the move loop. Falling under the stop threshold
 * fades the loop and ambient. m_startSoundResult holds that event subscription and is released on
 * stop and on destroy. Collisions faster than m_impactSpeed play an impact sound at the contact
 * point.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Lift : MonoBehaviour {
	public string m_moveAmbientSound;
	public string m_moveStartSound;
	public string m_moveLoopSound;
	public string m_impactSound;

	public float m_moveAmbientSoundVolume = 1f;
	public float m_impactSpeed = 10f;
	public float m_moveSoundStartSpeed = 5f;
	public float m_moveSoundStopSpeed = 2f;
	public float m_stopFadeOutTime = 0.5f;
	public float m_speedYScale = 0.1f;

	private bool m_moving;
	private PlaySoundResult m_startSoundResult;

	public float MoveSpeed {
		get {
			Vector3 v = rigidbody.velocity;
			// Vertical speed is scaled down, 0.1 by default. For example, velocity (0,30,0) gives
			// 3, below the default start speed of 5, while (3,0,4) gives 5.
			v.y *= m_speedYScale;

			return v.magnitude;
		}
	}

	private void Start() {
		m_moving = false;
	}
	
	private void Update() {
		float moveSpeed = MoveSpeed;

		// The separate start (5) and stop (2) thresholds form hysteresis, so speeds between them
		// keep the current state instead of toggling every frame.
		if (m_moving == false && moveSpeed >= m_moveSoundStartSpeed) {
			MoveStart();

		}
		else if (m_moving && moveSpeed < m_moveSoundStopSpeed) {
			MoveStop();
		}
	}

	private void MoveStop() {
		m_moving = false;
		Debug.Log("Stop");

		if (m_startSoundResult != null) {
			// Unsubscribing here keeps the loop sound from starting after the lift has already
			// stopped.
			m_startSoundResult.ActingVariation.SoundFinished -= ActingVariation_SoundFinished;
			m_startSoundResult = null;
		}

		MasterAudio.FadeOutSoundGroupOfTransform(this.transform, m_moveLoopSound, m_stopFadeOutTime);
		MasterAudio.FadeOutSoundGroupOfTransform(this.transform, m_moveAmbientSound, m_stopFadeOutTime);
	}

	private void MoveStart() {
		m_moving = true;

		// 모든 소리 초기화.
		MasterAudio.StopAllSoundsOfTransform(this.transform);
		
		// The ambient sound is optional and skipped when unset.
		if (string.IsNullOrEmpty(m_moveAmbientSound) == false) {
			MasterAudio.PlaySound3DAndForget(m_moveAmbientSound, this.transform, true, m_moveAmbientSoundVolume);
		}

		PlaySoundResult result = MasterAudio.PlaySound3DFollowTransform(m_moveStartSound, this.transform);
		// A handler is attached only when a variation actually played.
		if (result != null && result.ActingVariation != null) {
			m_startSoundResult = result;
			m_startSoundResult.ActingVariation.SoundFinished += ActingVariation_SoundFinished;
		}
	}

	private void OnDestroy() {
		if (m_startSoundResult != null) {
			// Releases the subscription so the sound variation no longer calls into a destroyed
			// object.
			m_startSoundResult.ActingVariation.SoundFinished -= ActingVariation_SoundFinished;
			m_startSoundResult = null;
		}
	}

	private void ActingVariation_SoundFinished() {
		if (string.IsNullOrEmpty(m_moveLoopSound) == false) {
			MasterAudio.PlaySound3DAndForget(m_moveLoopSound, this.transform, true);
		}
	}

	private void OnCollisionEnter(Collision col) {
		if (col.relativeVelocity.magnitude > m_impactSpeed) {
			// Uses the first contact point as the sound position.
			MasterAudio.PlaySound3DAtVector3AndForget(m_impactSound, col.contacts[0].point);
		}
	}
}
