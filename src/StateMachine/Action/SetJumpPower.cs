/*
 * Writes a float parameter into the owner's MovingObject.m_data.m_jumpPower. It writes once when
 * the state is entered, then every frame if everyFrame is set, and otherwise finishes straight
 * away. If the MovingObject component is missing, the action disables itself with a warning.
 */
using System;
using UnityEngine;

namespace StateMachine.Action
{
    [Serializable]
    [Info(category = "MovingObject", description = "Sets the value of a global parameter.", url = @"")]
    public class SetJumpPower : StateAction
    {
        [RequiredField(DefaultReference.Owner, false)]
        public ObjectParameter gameObject;
        private MovingObject m_movingObject;

        [Tooltip("The value to set.")]
        public FloatParameter value;

        [Tooltip("Execute the action every frame.")]
        public bool everyFrame;

        public override void OnEnter()
        {
            base.OnEnter();

            // The cast assumes the parameter holds a GameObject, which defaults to the owner.
            m_movingObject = ((GameObject)gameObject.Value).GetComponent<MovingObject>();

            if (m_movingObject == null)
            {
                enabled = false;
                Debug.LogWarning("Missing Component! " + GetType().ToString() + " requires the MovingObject component on the GameObject. Action disabled! If you added the component in the same state, create a new state to run this action.");
                return;
            }

            // Applies the value immediately, so it takes effect even when the action finishes on
            // entry.
            OnUpdate();

            if (!everyFrame)
            {
                Finish();
            }
        }
        public override void OnUpdate()
        {
            // The parameterless Jump reads this field, so later jumps use the new power. HighJump
            // passes its own power and is not affected.
            m_movingObject.m_data.m_jumpPower = value.Value;

        }



    }

}
