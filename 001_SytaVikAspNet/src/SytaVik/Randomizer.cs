/*
 * Returns a shuffled copy of the items and leaves the source unchanged. The shuffle walks from the
 * last index down, swapping each item with a random earlier one or with itself. Every caller
 * shares one static Random, which is locked during the shuffle.
 */
using System;
using System.Collections.Generic;

namespace SytaVik
{
	/// <summary>
	/// Gives a collection's items in a random order
	/// </summary>
	public class Randomizer<T>
	{
		static readonly Random Random = new Random();

		public List<T> Randomize(IEnumerable<T> Items)
		{
			List<T> Result = new List<T>(Items);

			lock (Random)
				for (int Index = Result.Count - 1; Index > 0; Index--)
				{
					// Next(Index + 1) picks from 0 to Index inclusive, so an item can stay where
					// it is.
					int Swap = Random.Next(Index + 1);
					T Item = Result[Index];
					Result[Index] = Result[Swap];
					Result[Swap] = Item;
				}

			return Result;
		}
	}
}
