/*
 * True when Value is at least Minimum; the bound itself counts.
 */
namespace SytaVik
{
	public static class Int32Extensions
	{
		public static bool IsAtLeast(this int Value, int Minimum)
		{
			return Value >= Minimum;
		}
	}
}
