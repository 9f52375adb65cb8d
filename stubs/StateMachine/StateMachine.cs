// Stand-in for the visual state-machine package: the state machine, its states and transitions, built in code by the host.
using System.Collections.Generic;

namespace StateMachine
{
	public class StateMachine
	{
		public readonly List<State> States = new List<State>();
		Dictionary<string, object> m_parameters = new Dictionary<string, object>();

		// The first state added is the start state.
		public State AddState(string name)
		{
			State s = new State(name);
			States.Add(s);
			return s;
		}

		public State GetState(string name)
		{
			return States.Find(s => s.Name == name);
		}

		public void SetParameter(string name, object value)
		{
			m_parameters[name] = value;
		}

		public object GetParameter(string name)
		{
			object v;
			m_parameters.TryGetValue(name, out v);
			return v;
		}

		internal bool TryGetParameter(string name, out object value)
		{
			value = null;
			return !string.IsNullOrEmpty(name) && m_parameters.TryGetValue(name, out value);
		}
	}

	public class State
	{
		public readonly string Name;
		public readonly List<StateAction> Actions = new List<StateAction>();
		public readonly List<Transition> Transitions = new List<Transition>();

		public State(string name)
		{
			Name = name;
		}

		// Fires when every condition validates.
		public void AddTransition(string toState, params StateCondition[] conditions)
		{
			Transitions.Add(new Transition { ToState = toState, Conditions = conditions });
		}
	}

	public class Transition
	{
		public string ToState;
		public StateCondition[] Conditions;
	}
}
