/*
 * Holds a settings record's list of network owner names. The constructor starts it empty, and the
 * setter can replace it with any list or with null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CollectionModels;
using Core;
using App.Owners;
using ScriptDescriptors;


namespace CollectionModels
{
	public partial class NetworkList : RecordBase, InsulationSettings, CommandArgs, Ka, IStringSet, IDescribable
	{
		public virtual List<IOwnerName> Networks
		{
			get
			{
				return this.networks;
			}
			set
			{
				this.networks = value;
			}
		}

		public NetworkList()
		{
			this.networks = new List<IOwnerName>();
		}
	}
}
