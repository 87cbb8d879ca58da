/*
 * Holds five text fields (Title, Author, Subject, Tag and Notes) and a list of strings exposed as
 * Labels2, each as a virtual get-set property.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace App.Queries;

public class ReportFields : EntityBase
	{
		public virtual string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		public virtual string Author
		{
			get
			{
				return this.author;
			}
			set
			{
				this.author = value;
			}
		}

		public virtual string Subject
		{
			get
			{
				return this.subject;
			}
			set
			{
				this.subject = value;
			}
		}

		public virtual string Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}

		public virtual string Notes
		{
			get
			{
				return this.notes;
			}
			set
			{
				this.notes = value;
			}
		}

		/// <summary>
		/// The labels field has no initializer, unlike the list fields in the other classes, so
		/// Labels2 returns null until a list is assigned. Callers must check for null before
		/// adding.
		/// </summary>
		public virtual List<string> Labels2
		{
			get
			{
				return this.labels;
			}
			set
			{
				this.labels = value;
			}
		}

		/// <summary>
		/// The strings have no initializers either and start null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string title;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string author;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string subject;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string notes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> labels;
	}
