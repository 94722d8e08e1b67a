/*
 * Parses a name into enum T and throws when the name is unknown.
 */
using System;

namespace SytaVik
{
	public static class Enum<T> where T : struct
	{
		public static T Parse(string Value)
		{
			return (T)Enum.Parse(typeof(T), Value);
		}
	}
}
