/*
 * Groups mutable settings: a target Type, a caption, an alignment, visibility, a default value,
 * sortability, a required flag and a format string. Every property is virtual and only reads or
 * writes its backing field, so a derived class can override any of them.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Queries;

public class ColumnSpec : EntityBase
	{
		public virtual Type TargetType
		{
			get
			{
				return this.targetType;
			}
			set
			{
				this.targetType = value;
			}
		}

		public virtual string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				this.caption = value;
			}
		}

		public virtual Phase2 Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				this.alignment = value;
			}
		}

		public virtual bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
			}
		}

		/// <summary>
		/// Typed as object, so nothing ties DefaultValue to TargetType.
		/// </summary>
		public virtual object DefaultValue
		{
			get
			{
				return this.defaultValue;
			}
			set
			{
				this.defaultValue = value;
			}
		}

		public virtual bool Sortable
		{
			get
			{
				return this.sortable;
			}
			set
			{
				this.sortable = value;
			}
		}

		public virtual bool Required
		{
			get
			{
				return this.required;
			}
			set
			{
				this.required = value;
			}
		}

		public virtual string Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}

		/// <summary>
		/// Defaults before any setter runs: TargetType and DefaultValue are null, Visible and
		/// Sortable are false, Required is true, Alignment is Phase2.Start, and Caption and Format
		/// come from StringTable.Text010().
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Type targetType = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string caption = StringTable.Text010();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Phase2 alignment = Phase2.Start;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool visible = false;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object defaultValue = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool sortable = false;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool required = true;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string format = StringTable.Text010();
	}
