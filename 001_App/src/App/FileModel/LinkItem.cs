/*
 * Merges link targets and link sources into one settings record, whose IsSource and IsTarget flags
 * mark which role it plays. Each conversion copies the shared fields plus its own side-specific
 * ones, and leaves the other side's fields at their defaults. A bare location string gives an item
 * flagged as both.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;
using Models5;
using Resources;

namespace App.FileModel
{
	public class LinkItem : IScoredCategory, ICategorized, ConfigBase, IRecord, ITagged, IRankedCategory
	{
		public virtual string Location { get; set; } = StringTable.Text010();
		public virtual bool IsTarget { get; set; } = true;
		public virtual bool IsSource { get; set; } = true;
		public virtual bool Recursive { get; set; } = false;
		public virtual bool Overwrite { get; set; } = false;
		/// <summary>
		/// Priority, Level and Depth start at -1. A converted item keeps -1 in whichever of Level
		/// or Depth its source type lacks.
		/// </summary>
		public virtual int Priority { get; set; } = -1;
		public Category2 Kind { get; set; }
		public virtual int Level { get; set; } = -1;
		public virtual int Depth { get; set; } = -1;
		public virtual List<object> Filters { get; set; } = new List<object>();
		Category2 ICategorized.CategoryRef { get => Kind; set => Kind = value; }
		string ITagged.Tag { get => Location; set => Location = value; }
		bool ITagged.IsTagged { get => Recursive; set => Recursive = value; }
		List<object> ITagged.Tags { get => Filters; set => Filters = value; }
		int IScoredCategory.Score { get => Level; set => Level = value; }
		bool IScoredCategory.IsScored { get => Overwrite; set => Overwrite = value; }
		int IRankedCategory.Rank { get => Depth; set => Depth = value; }

		#region Implicit Convert
		public static implicit operator LinkItem(string a)
		{
			if(!string.IsNullOrWhiteSpace(a))
			{	
				// Only the location is set here; both role flags keep their default of true.
				return new LinkItem() { Location = a };
			}
			else
				return default;
		}

		public static implicit operator LinkItem(LinkTarget a)
		{
			// Depth is not copied, so it stays -1. Filters is assigned by reference, so the item
			// and the target share one list.
			return new LinkItem() {
				Location = a.Location, 
				IsSource = false,
				IsTarget = true,
				Recursive = a.Recursive,
				Level = a.Level,
				Priority = a.Priority,
				Overwrite = a.Overwrite,
				Filters = a.Filters,
				Kind = a.Kind,
			};
		}
		public static implicit operator LinkItem(LinkSource a)
		{
			// Level and Overwrite are not copied and stay -1 and false. IsRecursive maps to
			// Recursive, and MaxDepth maps to Depth.
			return new LinkItem() {
				Location = a.Location, 
				IsSource = true,
				IsTarget = false,
				Recursive = a.IsRecursive,
				Depth = a.MaxDepth,
				Priority = a.Priority,
				Filters = a.Filters,
				Kind = a.Kind,
			};
		}
		#endregion
	}
}
