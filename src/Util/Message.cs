namespace Util
{
	// 全オブジェクトへのメッセージ. Broadcast は RensaVexUtil のもの.
	public class Message : RensaVexUtil
	{
		public static void BroadcastOnUpdateUI()
		{
			Broadcast("OnUpdateUI");
		}
	}
}
