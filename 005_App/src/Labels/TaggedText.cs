/*
 * A labeled record with one tag string and a set of tag strings; the constructor initializes both,
 * and the HashSet drops duplicates when the same tag is added twice.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
namespace Labels
{
	public class TaggedText : RecordBase, ILabeled, IProperties, IDescribable
	{
		public TaggedText()
		{
			tag = StringTable.GetEmptyText();
			tags = new HashSet<string>();
		}
		public virtual string Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		public virtual HashSet<string> Tags
		{
			get
			{
				return tags;
			}
			set
			{
				tags = value;
			}
		}
		private string tag;
		private HashSet<string> tags;
	}
}
