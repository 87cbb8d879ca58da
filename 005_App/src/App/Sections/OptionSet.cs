/*
 * Mutable list of SelectOption entries; ISectionHost consumers see it as Sections, and both names
 * return the same list instance.
 */
using System.Collections.Generic;
using Core;
namespace App.Sections
{
	public class OptionSet : RecordBase, ISectionHost, IHasKey, IDescribable
	{
		IList<SelectOption> ISectionHost.Sections => Options;
		public virtual IList<SelectOption> Options
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
			}
		}
		private IList<SelectOption> options = new List<SelectOption>();
	}
}
