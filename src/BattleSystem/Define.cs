/*
 * Shared battle enums and two delegates: attack kinds, physical hit attributes, and the reaction
 * animation, hit sound, hit effect, evade and critical results of a hit, plus a float change
 * callback and a bool test on a DamageResult.
 */
namespace BattleSystem
{
	public enum AttackType
	{
		None,
		Physical,
	}

	public enum PhysicalAttrType
	{
		None,
		Normal,
		Strong,
		Push,
		Fly,
	}

	public enum MagicalAttrType
	{
		None,
	}

	public enum ResultReactAniType
	{
		None,
		NormalHitAni,
		StrongHitAni,
		PushHitAni,
		FlyHitAni,
		DieAni,
	}

	public enum ResultHitSoundType
	{
		None,
		Default,
	}

	public enum ResultHitFxType
	{
		None,
		Default,
	}

	public enum ResultEvadeType
	{
		None,
	}

	public enum ResultCriticalType
	{
		None,
	}

	public delegate void ChangedNotifyDelegate(float value);
	public delegate bool AttackResult(DamageResult result);
}
