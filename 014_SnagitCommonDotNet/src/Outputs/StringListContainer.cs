/*
 * Wraps a string list in a class; an empty instance has Values set to null.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.Outputs
{
	public class StringListContainer
	{
		public List<string> Values { get; set; }
	};
}
