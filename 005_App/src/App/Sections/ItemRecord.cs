/*
 * An immutable record for one item: a payload plus offset, title, category, author, size,
 * description, creation and modification ticks and location. All ten values are fixed in the
 * constructor and exposed through getters only. The explicit IValued.Value returns Payload, so
 * code that sees the record only as IValued reads the payload.
 */
using App.Strings;
using Core;
namespace App.Sections
{
	public class ItemRecord : IValued, IHasKey, IDescribable, IDescribed2
	{
		object IValued.Value => Payload;
		/// <summary>
		/// Every parameter is optional: numbers default to -1 and text to the empty literal, so new
		/// ItemRecord() yields -1 for StartOffset, Size and both tick values, and empty strings
		/// elsewhere.
		/// </summary>
		public ItemRecord(string payload = "", long startOffset = -1L, string title = "", string category = "", string author = "", long size = -1L, string description = "", long createdTicks = -1L, long modifiedTicks = -1L, string location = "")
		{
			this.payload = payload;
			this.startOffset = startOffset;
			this.title = title;
			this.category = category;
			this.author = author;
			this.size = size;
			this.description = description;
			this.createdTicks = createdTicks;
			this.modifiedTicks = modifiedTicks;
			this.location = location;
		}
		/// <summary>
		/// Payload is typed object although the constructor only takes a string, so readers cast it
		/// back to get the text.
		/// </summary>
		public virtual object Payload
		{
			get
			{
				return payload;
			}
		}
		public virtual long StartOffset
		{
			get
			{
				return startOffset;
			}
		}
		public virtual string Title
		{
			get
			{
				return title;
			}
		}
		public virtual string Category
		{
			get
			{
				return category;
			}
		}
		public virtual string Author
		{
			get
			{
				return author;
			}
		}
		public virtual long Size
		{
			get
			{
				return size;
			}
		}
		public virtual string Description
		{
			get
			{
				return description;
			}
		}
		public virtual long CreatedTicks
		{
			get
			{
				return createdTicks;
			}
		}
		public virtual long ModifiedTicks
		{
			get
			{
				return modifiedTicks;
			}
		}
		public virtual string Location
		{
			get
			{
				return location;
			}
		}
		/// <summary>
		/// The constructor assigns all ten fields, so these initial values are replaced on each
		/// construction.
		/// </summary>
		private readonly object payload = StringTable.GetEmptyText();
		private readonly long startOffset = -1L;
		private readonly string title = StringTable.GetEmptyText();
		private readonly string category = StringTable.GetEmptyText();
		private readonly string author = StringTable.GetEmptyText();
		private readonly long size = -1L;
		private readonly string description = StringTable.GetEmptyText();
		private readonly long createdTicks = -1L;
		private readonly long modifiedTicks = -1L;
		private readonly string location = StringTable.GetEmptyText();
	}
}
