/*
 * Declares a typed Clone whose result is a T.
 */
namespace SytaVik.Net
{
	public interface ICloneable<T>
	{
		T Clone();
	}
}
