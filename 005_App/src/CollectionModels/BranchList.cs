/*
 * Holds a settings record's list of branch owner names. The constructor starts it empty, and the
 * setter can replace it, even with null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CollectionModels;
using Core;
using App.Owners;
using ScriptDescriptors;


namespace CollectionModels
{
	public partial class BranchList : RecordBase, CommandArgs, Ka, IStringSet, IDescribable
	{
		public virtual List<IOwnerName> Branches
		{
			get
			{
				return this.branches;
			}
			set
			{
				this.branches = value;
			}
		}

		public BranchList()
		{
			this.branches = new List<IOwnerName>();
		}
	}
}
