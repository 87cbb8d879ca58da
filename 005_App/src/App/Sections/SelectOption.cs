/*
 * Immutable option entry: label, value, group, hint and a selected flag, all set once in the
 * constructor.
 */
using App.Strings;
using Core;
namespace App.Sections
{
	public class SelectOption : IDescribed2, IDescribable
	{
		public SelectOption(string label, object value, string group, string hint, bool isSelected)
		{
			this.label = label;
			this.value = value;
			this.group = group;
			this.hint = hint;
			this.isSelected = isSelected;
		}
		// Names the space tools read (as part 001's KeyValueItem: its name, and the fourth value, the storage type).
		public virtual string Name => Label;
		/// <summary>
		/// ParameterName returns Label just as Name does, so the three always agree.
		/// </summary>
		public virtual string ParameterName => Label;
		/// <summary>
		/// StorageTypeName and TypeName both return Hint, so the hint string serves as the option's
		/// type name.
		/// </summary>
		public virtual string StorageTypeName => Hint;
		public virtual string TypeName => Hint;
		public virtual string Label
		{
			get
			{
				return label;
			}
		}
		public virtual object Value
		{
			get
			{
				return value;
			}
		}
		public virtual string Group
		{
			get
			{
				return group;
			}
		}
		public virtual string Hint
		{
			get
			{
				return hint;
			}
		}
		public virtual bool IsSelected
		{
			get
			{
				return isSelected;
			}
		}
		/// <summary>
		/// The constructor assigns label unconditionally, so this initializer is replaced, and a
		/// null label argument leaves Label null.
		/// </summary>
		private readonly string label = StringTable.GetEmptyText();
		private readonly object value;
		private readonly string group;
		private readonly string hint;
		private readonly bool isSelected;
	}
}
