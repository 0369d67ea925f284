/*
 * Adds an indexed lookup to sequences that falls back to the last element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SnagitCommonDotNet.ExtensionMethods
{
	public static class LinqExtensions
	{
		public static T ElementAtOrLastOrDefault<T>(this IEnumerable<T> source, int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException();

			// With three items, index 5 returns the third item.
			return index < source?.Count() ? source.ElementAt(index) : source.LastOrDefault();
		}
	}
}
