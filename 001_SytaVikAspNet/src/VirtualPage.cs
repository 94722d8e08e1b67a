/*
 * Declares VirtualPage: Default is zero and Activation is one.
 */
namespace SytaVik.AspNet
{
	public enum VirtualPage : int { Default = 0, Activation }
}
