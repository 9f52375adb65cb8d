/*
 * Forwards each request to the matching UtilOld method and returns its text unchanged.
 */
namespace Util
{
	// UtilOld が作る情報テキスト
	public class Infomation
	{
		public static string SystemText()
		{
			return UtilOld.GetSystemInformation();
		}

		public static string RenderSettingText()
		{
			return UtilOld.GetRenderSettingInformation();
		}

		public static string QualityText()
		{
			return UtilOld.GetQualityInformation();
		}

		public static string ProfilerText()
		{
			return UtilOld.GetProfilerInformation();
		}
	}
}
