/*
 * Describes where links are read from: a location, a recursion flag, a maximum depth, a priority,
 * a category and filters. The interface members forward to these properties, and a location string
 * converts directly into a source.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using App.Contracts3;
using Models5;
using Resources;

namespace App.FileModel
{
	public class LinkSource : IRankedCategory, ICategorized, ConfigBase, IRecord, ITagged
	{
		public virtual string Location { get; set; } = StringTable.Text010();
		public virtual bool IsRecursive { get; set; } = false;
		public virtual int Priority { get; set; } = -1;
		public Category2 Kind { get; set; }
		/// <summary>
		/// MaxDepth starts at -1 and is read through IRankedCategory.Rank; LinkItem copies it into
		/// Depth.
		/// </summary>
		public virtual int MaxDepth { get; set; } = -1;
		public virtual List<object> Filters { get; set; } = new List<object>();
		Category2 ICategorized.CategoryRef { get => Kind; set => Kind = value; }
		string ITagged.Tag { get => Location; set => Location = value; }
		bool ITagged.IsTagged { get => IsRecursive; set => IsRecursive = value; }
		List<object> ITagged.Tags { get => Filters; set => Filters = value; }
		int IRankedCategory.Rank { get => MaxDepth; set => MaxDepth = value; }

		#region Implicit Convert
		public static implicit operator LinkSource(string a)
		{
			// Null or whitespace input gives null rather than a source with the default location.
			if(!string.IsNullOrWhiteSpace(a))
				return new LinkSource() { Location = a };
			else
				return default;
		}
		#endregion
	}
}
