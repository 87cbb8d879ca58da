/*
 * A hash set whose membership and duplicate checks are decided by EntryComparer.
 */
using System.Collections.Generic;
using Comparers;

namespace Configuration {
	public class UniqueSet : HashSet<Entry> {
		public UniqueSet () : base( new EntryComparer () ) { }
		public UniqueSet ( List<Entry> items ) : base( items, new EntryComparer () ) { }
	}
}
