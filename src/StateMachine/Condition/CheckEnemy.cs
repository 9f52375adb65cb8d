using UnityEngine;

namespace StateMachine.Condition {
	[Info(category = "Ai", description = "Description", url = "Link")]
	public class CheckEnemy : StateCondition
	{
		[RequiredField(DefaultReference.Owner, false)]
		public ObjectParameter gameObject;
		public FloatParameter freq;

		/// <summary>
		/// The component cached for faster update calls.
		/// </summary>
		private CharacterAiBase m_ai;
		
		public override void OnEnter()
		{
			m_ai = ((GameObject)gameObject.Value).GetComponent<CharacterAiBase>(); // Cache component
			// Exit with a warning if we didn't find the component.
			if (null == m_ai) {
				enabled = false;
				Debug.LogWarning ("Missing Component! " + GetType().ToString () + " requires the " + typeof(CharacterAiBase).ToString () + 
					" component on the GameObject. Action disabled! If you added the component in the same state, create a new state to run this action.");
			}
		}

		public override bool Validate()
		{
			return m_ai.HasEnemyTarget();
		}
	}
}
