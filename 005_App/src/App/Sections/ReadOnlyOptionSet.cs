/*
 * Fixed set of SelectOption entries, exposed both as ReadOnlyOptions and as ISectionHost.Sections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
namespace App.Sections
{
	public class ReadOnlyOptionSet : RecordBase, ISectionHost, IHasKey, IDescribable, IDescribed2
	{
		IList<SelectOption> ISectionHost.Sections => ReadOnlyOptions;
		public ReadOnlyOptionSet(IEnumerable<SelectOption> options)
		{
			// ToList copies the incoming sequence, so later changes to the source don't reach this
			// set. Add or Remove through the IList wrapper throws NotSupportedException. A null
			// argument throws at ToList.
			readOnlyOptions = new ReadOnlyCollection<SelectOption>(options.ToList());
		}
		public virtual IList<SelectOption> ReadOnlyOptions
		{
			get
			{
				return readOnlyOptions;
			}
		}
		private readonly IList<SelectOption> readOnlyOptions;
	}
}
