// Stand-in for the visual state-machine package: actions, conditions, their attributes and parameters.
using System;
using UnityEngine;

namespace StateMachine
{
	public enum DefaultReference
	{
		None,
		Owner
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class InfoAttribute : Attribute
	{
		public string category;
		public string description;
		public string url;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute
	{
		public DefaultReference reference;

		public RequiredFieldAttribute(DefaultReference reference, bool flag = false)
		{
			this.reference = reference;
		}
	}

	public abstract class StateNode
	{
		public bool enabled = true;

		public virtual void OnEnter()
		{
		}
	}

	public abstract class StateAction : StateNode
	{
		public bool finished;

		public virtual void OnUpdate()
		{
		}

		public virtual void OnExit()
		{
		}

		public void Finish()
		{
			finished = true;
		}
	}

	public abstract class StateCondition : StateNode
	{
		public abstract bool Validate();
	}

	// A parameter with a name reads and writes the owner's state-machine parameter of that name.
	public abstract class NamedParameter
	{
		public string name;
		internal StateMachine m_stateMachine;
	}

	public class Parameter<T> : NamedParameter
	{
		internal T m_value;

		public T Value
		{
			get
			{
				object v;
				if (m_stateMachine == null || !m_stateMachine.TryGetParameter(name, out v))
				{
					return m_value;
				}
				return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
			}
			set
			{
				if (m_stateMachine != null && !string.IsNullOrEmpty(name))
				{
					m_stateMachine.SetParameter(name, value);
				}
				else
				{
					m_value = value;
				}
			}
		}
	}

	public class FloatParameter : Parameter<float>
	{
	}

	public class BoolParameter : Parameter<bool>
	{
	}

	public class Vector3Parameter : Parameter<Vector3>
	{
	}

	public class ObjectParameter : Parameter<UnityEngine.Object>
	{
	}
}
