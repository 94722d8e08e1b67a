/*
 * Declares a sealed Randomizer of XmlMenuItem that adds no members.
 */
namespace SytaVik.AspNet
{
	public sealed class XmlMenuItemRandomizer : Randomizer<XmlMenuItem>
	{
	}
}
