/*
 * Declares a typed Reset whose result is a T.
 */
namespace SytaVik.AspNet
{
	public interface IResetable<T>
	{
		T Reset();
	}
}
