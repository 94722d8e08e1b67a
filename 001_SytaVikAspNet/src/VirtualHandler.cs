/*
 * Declares VirtualHandler, whose single member RemoteRequestHandler is zero.
 */
namespace SytaVik.AspNet
{
	public enum VirtualHandler : int { RemoteRequestHandler = 0 }
}
