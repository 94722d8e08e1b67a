/*
 * Declares Copy, which takes a T and returns a T.
 */
namespace SytaVik.Net
{
	public interface ICopyable<T>
	{
		T Copy(T Instance);
	}
}
