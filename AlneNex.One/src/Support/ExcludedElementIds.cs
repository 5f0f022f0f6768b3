/*
 * Holds a fixed private set of integer ids that is filled once, when the class is first used.
 */
using System.Collections.Generic;

namespace Support;

internal static class ExcludedElementIds
{
	private static readonly HashSet<int> ids;

	static ExcludedElementIds()
	{
		HashSet<int> hashSet = new HashSet<int>();
		hashSet.Add(1);
		hashSet.Add(115);
		hashSet.Add(116);
		hashSet.Add(2);
		ids = hashSet;
	}
}
