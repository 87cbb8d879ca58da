/*
 * A labeled record with one value string and a set of value strings; the constructor initializes
 * both, so neither reads null until a setter assigns null.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
namespace Labels
{
	public class TaggedValue : RecordBase, ILabeled, IProperties, IDescribable
	{
		public TaggedValue()
		{
			value = StringTable.GetEmptyText();
			values = new HashSet<string>();
		}
		public virtual string Value
		{
			get
			{
				return value;
			}
			set
			{
				// this.value is needed because the setter's implicit parameter is also named
				// value.
				this.value = value;
			}
		}
		public virtual HashSet<string> Values
		{
			get
			{
				return values;
			}
			set
			{
				values = value;
			}
		}
		private string value;
		private HashSet<string> values;
	}
}
