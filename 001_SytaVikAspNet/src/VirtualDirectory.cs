/*
 * Declares VirtualDirectory, whose single member System is zero.
 */
namespace SytaVik.AspNet
{
	public enum VirtualDirectory : int { System = 0 }
}
