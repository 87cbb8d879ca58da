/*
 * Gives every item type seven integer settings that read as 0, plus an abstract Title. A subclass
 * changes a setting only by overriding its virtual property, because these base fields are private
 * and fixed.
 */
using System.Diagnostics;

using ModelBases;

using AttributeBases;

namespace App.Items
{
	public abstract class ItemBase
		: IItemProvider
			, IIndexed
			, IIdentified
	{
		/// <summary>
		/// The fields are hidden from debugger variable views, so the properties show instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int min = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int priority = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int step = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int max = 0;

		public virtual int Level =>
			level;

		public virtual int Offset =>
			offset;

		public virtual int Min =>
			min;

		public virtual int Priority =>
			priority;

		public virtual int Index =>
			index;

		public virtual int Step =>
			step;

		public virtual int Max =>
			max;

		public abstract string Title
		{
			get;
		}

		/// <summary>
		/// Concrete subclasses keep implicit public parameterless constructors, which
		/// Reading&lt;A&gt; needs for its new() constraint.
		/// </summary>
		protected ItemBase()
		{
		}
	}
}
