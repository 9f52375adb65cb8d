/*
 * Keeps a shown flag per banner id and logs each call: Create records the id as hidden, Show marks
 * it shown, adding it if never created, and Destroy drops it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Util
{
	// 広告サービスは無いので, バナーごとの表示状態を持ってログに出す.
	public class Banner
	{
		private static Dictionary<int, bool> m_shown = new Dictionary<int, bool>();

		public static void Init()
		{
			Debug.Log("Banner Init");
		}

		public static void Create(int id, TextAnchor anchor, GADBannerSize size)
		{
			m_shown[id] = false;
			Debug.Log("Banner Create : " + id + " " + anchor + " " + size);
		}

		public static void Show(int id)
		{
			m_shown[id] = true;
			Debug.Log("Banner Show : " + id);
		}

		public static void Destroy(int id)
		{
			m_shown.Remove(id);
			Debug.Log("Banner Destroy : " + id);
		}
	}
}
