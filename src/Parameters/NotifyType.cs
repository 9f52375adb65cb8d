/*
 * Says which part of a parameter changed: all, or the value, max or recovery, each also as its
 * base.
 */
namespace Parameters
{
	public enum NotifyType
	{
		All,
		Value,
		ValueBase,
		Max,
		MaxBase,
		Recovery,
		RecoveryBase,
	}
}
