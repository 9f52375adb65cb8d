/*
 * Passes when the owner's continuous ground time compares to a threshold as the greater flag asks.
 * The MovingObject is cached on entry, and the condition disables itself with a warning if there
 * is none.
 */
using System;
using UnityEngine;

namespace StateMachine.Condition
{
    [Info(category = "MovingObject", description = "Description", url = "Link")]
    public class CheckGroundTime : StateCondition
    {
        [RequiredField(DefaultReference.Owner, false)]
        public ObjectParameter gameObject;

        public FloatParameter time;
        public BoolParameter greater;


        private MovingObject m_obj;


        public override void OnEnter()
        {
            m_obj = ((GameObject)gameObject.Value).GetComponent<MovingObject>();

            if (m_obj == null)
            {
                enabled = false;
                Debug.LogWarning("Missing Component! " + GetType().ToString() + " requires the MovingObject component on the GameObject. Action disabled! If you added the component in the same state, create a new state to run this action.");
                return;
            }

        }



        public override bool Validate()
        {
            // With time 0.5 and greater true, 0.8 seconds grounded passes. With greater false, the
            // check passes for 0.5 seconds or less, including time in the air, where m_groundTime
            // is 0.
            return greater.Value == (m_obj.m_groundTime > time.Value);
        }
    }

}
