/*
 * Writes analytics events and purchase items to the Unity log, one line per call, the arguments
 * joined with slashes.
 */
using UnityEngine;

namespace Util
{
	// 解析サービスは無いので, イベントをログに出す.
	public class Analytics
	{
		public static void LogEvent(string category, string action, string label)
		{
			Debug.Log("Analytics Event : " + category + " / " + action + " / " + label);
		}

		public static void CreateItem(string transactionId, string name, string sku, string category, string price, string quantity, string currencyCode)
		{
			Debug.Log("Analytics Item : " + string.Join(" / ", new string[] { transactionId, name, sku, category, price, quantity, currencyCode }));
		}
	}
}
