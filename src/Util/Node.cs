/*
 * Adds node helpers on top of RensaVexUtil: get-or-add a component, an AddChild overload that
 * drops its undo flag, and DeleteAllChild forwarding to DestroyChildImmediate.
 */
using UnityEngine;

namespace Util
{
	// ノード操作. FindChild, FindChildComponent, AddChild は RensaVexUtil のもの.
	public class Node : RensaVexUtil
	{
		public static T GetComponentTry<T>(GameObject go) where T : Component
		{
			T comp = go.GetComponent<T>();
			if (comp == null)
			{
				comp = go.AddComponent<T>();
			}
			return comp;
		}

		// undo はエディタ用で実行時は使わない
		public static T AddChild<T>(GameObject parent, bool undo) where T : Component
		{
			return AddChild<T>(parent);
		}

		public static void DeleteAllChild(GameObject go)
		{
			DestroyChildImmediate(go);
		}
	}
}
