/*
 * Extends IMenuItem with a Guid and an impression-required flag.
 */
using System;

namespace SytaVik.AspNet
{
	public interface IXmlMenuItem : IMenuItem
	{
		Guid DynamicGuid { get; }
		bool ImpressionRequired { get; }
	}
}
