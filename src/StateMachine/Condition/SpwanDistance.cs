/*
 * State-machine condition that measures the owner's horizontal distance from its recorded spawn
 * position and passes when being under the threshold matches the less flag.
 */
using UnityEngine;

namespace StateMachine.Condition {
	[Info(category = "Ai", description = "Description", url = "Link")]
	public class SpwanDistance : StateCondition
	{
		[RequiredField(DefaultReference.Owner, false)]
		public ObjectParameter gameObject;
		public FloatParameter distance;
		public BoolParameter less;

		/// <summary>
		/// The component cached for faster update calls.
		/// </summary>
		private CharacterAiBase m_ai;
		
		public override void OnEnter()
		{
			m_ai = ((GameObject)gameObject.Value).GetComponent<CharacterAiBase>();
			// Exit with a warning if we didn't find the component.
			if (null == m_ai) {
				enabled = false;
				Debug.LogWarning ("Missing Component! " + GetType().ToString () + " requires the " + typeof(CharacterAiBase).ToString () + 
					" component on the GameObject. Action disabled! If you added the component in the same state, create a new state to run this action.");
			}
		}

		public override bool Validate()
		{
			Vector3 v = m_ai.transform.position - m_ai.m_spawnPosition;
			// Height is dropped so only ground-plane distance counts; e.g. an offset of (3,5,4)
			// gives 5.
			v.y = 0;
			// With less true it passes when closer than distance; with less false it passes at
			// that distance or farther.
			return less.Value == (v.magnitude < distance.Value);
		}
	}
}
