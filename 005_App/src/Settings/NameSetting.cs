/*
 * A single mutable name string, initialized to string.Empty rather than through StringTable.
 */
using Core;
namespace Settings
{
	public class NameSetting : RecordBase
	{
		public virtual string NameValue
		{
			get
			{
				return nameValue;
			}
			set
			{
				nameValue = value;
			}
		}
		private string nameValue = string.Empty;
	}
}
