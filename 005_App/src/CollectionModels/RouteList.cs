/*
 * Holds a settings record's list of route owner names. The constructor starts it empty, and the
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
	public partial class RouteList : RecordBase, CommandArgs, Ka, IStringSet, IDescribable
	{
		public virtual List<IOwnerName> Routes
		{
			get
			{
				return this.routes;
			}
			set
			{
				this.routes = value;
			}
		}

		public RouteList()
		{
			this.routes = new List<IOwnerName>();
		}
	}
}
