using System;

namespace SytaVik.Net.Exceptions
{
	/// <summary>
	/// Thrown when the single instance of T can not be started or initialized
	/// </summary>
	public class InitializeInstanceException<T> : Exception
	{
		public InitializeInstanceException(string Message) : base(Message)
		{
		}
	}
}
