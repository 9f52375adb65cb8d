// Stand-in for the visual state-machine package: the component that runs a state machine on its GameObject.
using System;
using System.Reflection;
using UnityEngine;

namespace StateMachine
{
	public class StateMachineBehaviour : MonoBehaviour
	{
		StateMachine m_stateMachine;
		State m_state;
		bool m_started;

		public StateMachine executingStateMachine
		{
			get { return m_stateMachine; }
		}

		public State activeState
		{
			get { return m_state; }
		}

		public void SetStateMachine(StateMachine stateMachine)
		{
			if (m_state != null)
			{
				Exit();
			}
			m_stateMachine = stateMachine;
			m_state = null;
			if (m_started)
			{
				Begin();
			}
		}

		public void SetState(string name)
		{
			State s = m_stateMachine.GetState(name);
			if (s == null)
			{
				Debug.LogWarning("State not found: " + name);
				return;
			}
			if (m_state != null)
			{
				Exit();
			}
			Enter(s);
		}

		void Start()
		{
			m_started = true;
			if (m_stateMachine != null && m_state == null)
			{
				Begin();
			}
		}

		void Update()
		{
			State s = m_state;
			if (s == null)
			{
				return;
			}
			foreach (StateAction a in s.Actions)
			{
				if (a.enabled && !a.finished)
				{
					a.OnUpdate();
				}
				if (m_state != s)
				{
					return;
				}
			}
			foreach (Transition t in s.Transitions)
			{
				bool ok = true;
				foreach (StateCondition c in t.Conditions)
				{
					if (!c.enabled || !c.Validate())
					{
						ok = false;
						break;
					}
				}
				if (ok)
				{
					SetState(t.ToState);
					return;
				}
			}
		}

		void Begin()
		{
			foreach (State s in m_stateMachine.States)
			{
				foreach (StateAction a in s.Actions)
				{
					Bind(a);
				}
				foreach (Transition t in s.Transitions)
				{
					foreach (StateCondition c in t.Conditions)
					{
						Bind(c);
					}
				}
			}
			if (m_stateMachine.States.Count > 0)
			{
				Enter(m_stateMachine.States[0]);
			}
		}

		// Gives every parameter field the state machine, and Owner fields this GameObject; missing ones are made.
		void Bind(StateNode node)
		{
			foreach (FieldInfo f in node.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (!typeof(NamedParameter).IsAssignableFrom(f.FieldType))
				{
					continue;
				}
				NamedParameter p = (NamedParameter)f.GetValue(node);
				if (p == null)
				{
					p = (NamedParameter)Activator.CreateInstance(f.FieldType);
					f.SetValue(node, p);
				}
				p.m_stateMachine = m_stateMachine;
				RequiredFieldAttribute r = f.GetCustomAttribute<RequiredFieldAttribute>();
				if (r != null && r.reference == DefaultReference.Owner && p is ObjectParameter)
				{
					((ObjectParameter)p).m_value = gameObject;
				}
			}
		}

		void Enter(State s)
		{
			m_state = s;
			foreach (StateAction a in s.Actions)
			{
				a.enabled = true;
				a.finished = false;
				a.OnEnter();
				if (m_state != s)
				{
					return;
				}
			}
			foreach (Transition t in s.Transitions)
			{
				foreach (StateCondition c in t.Conditions)
				{
					c.enabled = true;
					c.OnEnter();
				}
			}
		}

		void Exit()
		{
			foreach (StateAction a in m_state.Actions)
			{
				if (a.enabled)
				{
					a.OnExit();
				}
			}
		}
	}
}
