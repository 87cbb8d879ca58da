/*
 * An ElementItem with an option text and a three-state choice: IsChosen is a nullable bool that
 * starts null, so an unset choice is distinct from false.
 */
using App.Strings;
using Core;
using Items;
namespace App.Sections
{
	public class OptionalFlag : ElementItem, IDescribable
	{
		public virtual string OptionText
		{
			get
			{
				return optionText;
			}
			set
			{
				optionText = value;
			}
		}
		public virtual bool? IsChosen
		{
			get
			{
				return isChosen;
			}
			set
			{
				isChosen = value;
			}
		}
		private string optionText = StringTable.GetEmptyText();
		private bool? isChosen;
	}
}
