namespace Util
{
	public class Math
	{
		// 小数点以下 digits 桁で切り捨てる (decimal なので 1.3f が 1.2 にならない)
		public static float Cut(float value, int digits)
		{
			decimal scale = (decimal)System.Math.Pow(10, digits);
			return (float)(System.Math.Truncate((decimal)value * scale) / scale);
		}
	}
}
