/*
 * Shows or hides the child named Panel of the last WaitBox to wake; Show always calls its callback
 * afterwards, Close only when one is given.
 */
using UnityEngine;

// 処理待ちの表示. MessageBox と同じく子の Panel を出し入れする.
public class WaitBox : MonoBehaviour
{
	public static WaitBox Instance = null;

	public static void Show(System.Action callback)
	{
		Util.Node.FindChild(Instance.gameObject, "Panel").SetActive(true);
		callback();
	}

	public static void Close(System.Action callback)
	{
		Util.Node.FindChild(Instance.gameObject, "Panel").SetActive(false);
		if (callback != null)
		{
			callback();
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
