/*
 * Holds a settable double Amount, starting at 0, for an item type A that must derive from ItemBase
 * and have a parameterless constructor. The explicit cast (Reading<ItemOne>)2.5 builds a new
 * Reading whose Amount is 2.5.
 */
using App.Items;

using ModelBases;

using System.Diagnostics;

namespace App.Readings
{
	public class Reading<A>
		: IAmountHolder
			, IIdentified
			where A : ItemBase, new()
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double amount = 0;

		public virtual double Amount
		{
			get => amount;
			set => amount = value;
		}

		public static explicit operator Reading<A>(double a) =>
			new()
			{ Amount = a };
	}
}
