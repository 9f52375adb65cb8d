/*
 * Tests of two AI paths: the scored AiState selection driven by AITest, and a StateMachine run by
 * StateMachineBehaviour on a fighter built by BattleTests.Fighter. Probe turns each AI message it
 * receives into a letter and appends it to heard, so a test can match the order of state changes
 * with a regular expression. Target and Floor set the scene: a tagged sphere with its Motor
 * switched off, and a wide box whose top face lies one unit below the origin.
 */
using System.Linq;
using StateMachine;
using StateMachine.Action;
using StateMachine.Condition;
using UnityEngine;
using Xunit;

public class AiTests : Scene
{
	/// <summary>
	/// Letters in arrival order: I, C and A for the idle, chase and attack states, and lowercase a
	/// for an attack command. Tests clear heard by assigning "" between phases.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public string heard = "";

		void OnAiIdle(AiState s)
		{
			heard += "I";
		}

		void OnAiChase(AiState s)
		{
			heard += "C";
		}

		void OnAiAttack(AiState s)
		{
			heard += "A";
		}

		void OnControlAttack(int i)
		{
			heard += "a";
		}
	}

	static GameObject Target(string tag, float x, float z)
	{
		GameObject go = Make("t", typeof(SphereCollider), typeof(Motor));
		// The Motor makes the target count as an enemy (see the rules above AiScoresAndSelection);
		// switching it off keeps its own Update from running.
		go.GetComponent<Motor>().enabled = false;
		go.tag = tag;
		go.transform.position = new Vector3(x, 0f, z);
		return go;
	}

	static void Floor()
	{
		GameObject f = Make("floor", typeof(BoxCollider));
		f.transform.localScale = new Vector3(100f, 1f, 100f);
		// With a default box of size 1 scaled to a height of 1, the top face is at -1.5 + 0.5 =
		// -1.0. That is where the bottom of a height-2 capsule centred at y 0 sits.
		f.transform.position = Vector3.down * 1.5f;
	}

	// Idle with no enemy in sight; with one the Motor is steered toward it and the AI attacks in reach.
	[Fact]
	public void UtilityAiChasesAndAttacks()
	{
		Floor();
		GameObject ai = Make("ai", typeof(CharacterController), typeof(Motor), typeof(NavMeshAgent), typeof(AiBehaviorChase), typeof(AiBehaviorEnemyNormal), typeof(AITest), typeof(Probe));
		ai.GetComponent<AITest>().m_sight = 10f;
		ai.GetComponent<Motor>().m_motorData.m_moveAccel = 10f;
		ai.GetComponent<Motor>().m_motorData.m_dampVelocityGround = 5f;
		Probe probe = ai.GetComponent<Probe>();
		// At x 20 the player is beyond the sight of 10, so after 30 frames not even an idle
		// message has arrived.
		GameObject p = Target("Player", 20f, 0f);
		Run(30);
		Vector3 start = ai.transform.position;
		Assert.Equal("", probe.heard);
		// The player is now at a distance of 5, inside the sight.
		p.transform.position = new Vector3(4f, 0f, 3f);
		Run(50);
		Vector3 moved = ai.transform.position - start;
		// The direction to the target is (0.8, 0, 0.6). The move must lie within 5 degrees of it,
		// and the AI must face at least partly along +x.
		Assert.True(moved.magnitude > 0.5f && Vector3.Angle(moved, p.transform.position - start) < 5f && ai.transform.forward.x > 0.3f);
		Assert.DoesNotContain("a", probe.heard);
		// Up to 300 single frames are allowed for the attack command to arrive.
		for (int i = 0; i < 300 && !probe.heard.Contains("a"); i++)
			Run(1);
		Assert.Contains("a", probe.heard);
		Assert.InRange(Vector3.Distance(ai.transform.position, p.transform.position), 0f, 2f);
	}

	// AITest rules: state scores; only enemies (a Motor, another tag) inside the forward sight sphere count; a 0 score is never chosen; the chosen state becomes the current one, whose transitions are scored next.
	[Fact]
	public void AiScoresAndSelection()
	{
		AiInformation info = new AiInformation();
		AiState[] st = { new AiState_Idle(info), new AiState_Chase(info), new AiState_Attack(info) };
		// With no enemy, only idle scores, at 100.
		Assert.Equal(new[] { 100, 0, 0 }, st.Select(x => x.GetScore()));
		info.m_enemyCount = 1;
		info.m_enemyDistance = 2f;
		// A distance of exactly 2 still gives attack a score of 0; 1.9 is inside its reach.
		Assert.Equal(0, st[2].GetScore());
		info.m_enemyDistance = 1.9f;
		// The scores are checked 200 times so any spread stays within these bands. Attack (80–99)
		// always beats idle (0–49), but it can tie or lose against chase (50–99).
		for (int i = 0; i < 200; i++)
		{
			Assert.InRange(st[0].GetScore(), 0, 49);
			Assert.InRange(st[1].GetScore(), 50, 99);
			Assert.InRange(st[2].GetScore(), 80, 99);
		}
		GameObject ai = Make("ai", typeof(AITest), typeof(Probe));
		ai.tag = "Enemy";
		ai.GetComponent<AITest>().m_sight = 10f;
		ai.GetComponent<AITest>().m_aiFreq = 0.02f;
		Probe probe = ai.GetComponent<Probe>();
		// Neither object at (0, 0, 3) counts: the rock has no Motor, and the target shares the
		// AI's Enemy tag.
		Make("rock", typeof(SphereCollider)).transform.position = new Vector3(0f, 0f, 3f);
		Target("Enemy", 0f, 3f);
		// At z -2.7 the player is outside the sight sphere, but at -2.3 it is inside, so the edge
		// lies between them.
		GameObject p = Target("Player", 0f, -2.7f);
		Run(20);
		Assert.Equal("", probe.heard);
		p.transform.position = new Vector3(0f, 0f, -2.3f);
		Run(20);
		// At 2.3 the attack score is 0. The pick therefore swings between chase and idle, because
		// each chosen state's transitions are scored next.
		Assert.Matches("^(CI)+C?$", probe.heard);
		probe.heard = "";
		p.transform.position = new Vector3(0f, 0f, 1f);
		Run(60);
		// At a distance of 1, attack can win, so chase and attack alternate.
		Assert.Matches("^A?(CA)+C?$", probe.heard);
	}

	static FloatParameter F(float v)
	{
		return new FloatParameter { Value = v };
	}

	// The enemy searches, targets, moves and turns to its target, goes home by its spawn distance and ground time, searches again with the enemy in sight, and dies when killed.
	[Fact]
	public void StateMachineAi()
	{
		Floor();
		// The enemy e starts at the origin on team 2. The player p stands 4 away on team 1, inside
		// the sight range of 5 set below.
		BattleObject e = BattleTests.Fighter("e", 0f, 0f, 2, typeof(NavMeshAgent)), p = BattleTests.Fighter("p", 4f, 0f, 1);
		e.gameObject.layer = p.gameObject.layer = Util.Layer.Char;
		// At a local y of -0.97, the checker sits just above the floor top at -1.0.
		Child(e.gameObject, "g", typeof(GroundChecker)).transform.localPosition = new Vector3(0f, -0.97f, 0f);
		MovingObject mo = e.gameObject.AddComponent<MovingObject>();
		CharacterAiBase ai = e.gameObject.AddComponent<CharacterAiBase>();
		ai.m_sightRange = 5f;
		StateMachine.StateMachine sm = new StateMachine.StateMachine();
		// Search goes to Chase once a target is held. Chase goes to Home past 2 from spawn. Home
		// goes to Rest within 0.5 of spawn after 0.2 s on the ground. Rest goes to Search on
		// CheckEnemy. Die has no transitions.
		sm.AddState("Search").Actions.Add(new SearchEnemy { freq = F(1f) });
		sm.States[0].AddTransition("Chase", new HasEnemyTarget { flgTrue = new BoolParameter { Value = true } });
		State s = sm.AddState("Chase");
		s.Actions.Add(new MoveToTarget());
		s.Actions.Add(new TurnToTarget());
		s.AddTransition("Home", new SpwanDistance { distance = F(2f) });
		s = sm.AddState("Home");
		s.Actions.Add(new MoveTo { position = new Vector3Parameter { name = "m_spawnPosition" } });
		s.Actions.Add(new SetJumpPower { value = F(7f) });
		s.AddTransition("Rest", new SpwanDistance { distance = F(0.5f), less = new BoolParameter { Value = true } }, new CheckGroundTime { time = F(0.2f), greater = new BoolParameter { Value = true } });
		sm.AddState("Rest").AddTransition("Search", new StateMachine.Condition.CheckEnemy());
		sm.AddState("Die");
		StateMachineBehaviour sb = e.gameObject.AddComponent<StateMachineBehaviour>();
		sb.SetStateMachine(sm);
		// This waits up to 300 frames for state n, then asserts it, so a stuck machine fails
		// instead of looping.
		System.Action<string> until = n =>
		{
			for (int i = 0; i < 300 && sb.activeState.Name != n; i++)
				Run(1);
			Assert.Equal(n, sb.activeState.Name);
		};
		Run(40);
		Assert.Equal("Search", sb.activeState.Name);
		Assert.True((Vector3)sm.GetParameter("m_spawnPosition") == e.transform.position);
		until("Chase");
		Run(10);
		Assert.Same(p.gameObject, sm.GetParameter("m_target"));
		Assert.Equal(0, sm.GetParameter("m_countAlly"));
		Assert.True((bool)sm.GetParameter("m_hasTarget"));
		until("Home");
		// This checks that e has followed p at least 2 along +x while facing it, and that Home set
		// the jump power to 7.
		Assert.True(e.transform.position.x >= 2f && e.transform.forward.x > 0.9f && mo.m_data.m_jumpPower == 7f);
		until("Rest");
		Assert.True(Mathf.Abs(e.transform.position.x) < 0.5f && mo.m_groundTime > 0.2f);
		Run(1);
		// p is still within 5 of e, which rests near spawn, so a single frame takes Rest back to
		// Search.
		Assert.Equal("Search", sb.activeState.Name);
		p.transform.position = e.transform.position + Vector3.right * 1.5f;
		// A yaw of -90 faces p along -x, toward e. An attack of 10 against the default hp of 10
		// kills e at once, with no frame run.
		p.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		p.m_info.m_atk.value = 10f;
		p.SendMessage("Event_Attack");
		Assert.Equal("Die", sb.activeState.Name);
		Assert.True(e.IsDie && !ai.m_hasTarget && ai.m_target == null);
	}
}
