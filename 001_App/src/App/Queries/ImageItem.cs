/*
 * Pairs a payload object with a source Type, an optional Bitmap thumbnail, a text label and a
 * scale factor.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using App.Contracts3;
using Resources;

namespace App.Queries;

public partial class ImageItem : EntityBase
	{
		/// <summary>
		/// Sets every field explicitly: SourceType and Thumbnail to null, Payload and Label from
		/// StringTable.Text010(), and Scale to 1.0.
		/// </summary>
		public ImageItem()
		{
			this.sourceType = null;
			this.payload = StringTable.Text010();
			this.thumbnail = null;
			this.label = StringTable.Text010();
			this.scale = 1.0;
		}

		public virtual Type SourceType
		{
			get
			{
				return this.sourceType;
			}
			set
			{
				this.sourceType = value;
			}
		}

		public virtual object Payload
		{
			get
			{
				return this.payload;
			}
			set
			{
				this.payload = value;
			}
		}

		/// <summary>
		/// Nothing here disposes the Bitmap, so its lifetime stays with the code that assigns it.
		/// </summary>
		public virtual Bitmap Thumbnail
		{
			get
			{
				return this.thumbnail;
			}
			set
			{
				this.thumbnail = value;
			}
		}

		public virtual string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}

		/// <summary>
		/// Scale has no range check, so zero or negative values are stored as given.
		/// </summary>
		public virtual double Scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				this.scale = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Type sourceType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object payload;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Bitmap thumbnail;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string label;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double scale;
	}
