/*
 * Holds the target-side link settings, with recursion, level and overwrite options, plus a plain
 * list of names. LinkTarget forwards its interface members to its properties, and LinkItem reads
 * every one of its fields when converting a target.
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
	public class LinkTarget : IScoredCategory, ICategorized, ConfigBase, IRecord, ITagged
	{
		public virtual string Location { get; set; } = StringTable.Text010();
		public virtual bool Recursive { get; set; } = false;
		public virtual int Priority { get; set; } = -1;
		public Category2 Kind { get; set; }
		public virtual int Level { get; set; } = -1;
		/// <summary>
		/// Overwrite is exposed to IScoredCategory as IsScored, and Level as Score.
		/// </summary>
		public virtual bool Overwrite { get; set; } = false;
		public virtual List<object> Filters { get; set; } = new List<object>();
		Category2 ICategorized.CategoryRef { get => Kind; set => Kind = value; }
		string ITagged.Tag { get => Location; set => Location = value; }
		bool ITagged.IsTagged { get => Recursive; set => Recursive = value; }
		List<object> ITagged.Tags { get => Filters; set => Filters = value; }
		int IScoredCategory.Score { get => Level; set => Level = value; }
		bool IScoredCategory.IsScored { get => Overwrite; set => Overwrite = value; }

		#region Implicit Convert
		public static implicit operator LinkTarget(string a)
		{
			// Null or whitespace input converts to null; any other string becomes the location,
			// with the remaining defaults.
			if(!string.IsNullOrWhiteSpace(a))
				return new LinkTarget() {Location = a};
			else
				return null;
		}

		#endregion
	}

	public class NameList : ConfigBase, IRecord
	{
		/// <summary>
		/// Starts as an empty list rather than null.
		/// </summary>
		public List<string> Names { get; set; } = new List<string>();
	}
}
