/*
 * Carries export settings as plain get/set properties on a RecordBase record, with no checks or
 * logic of its own.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
namespace App.Sections
{
	public class ExportOptions : RecordBase
	{
		public virtual string OutputFolder
		{
			get
			{
				return outputFolder;
			}
			set
			{
				outputFolder = value;
			}
		}
		public virtual string FileNamePattern
		{
			get
			{
				return fileNamePattern;
			}
			set
			{
				fileNamePattern = value;
			}
		}
		public virtual string Prefix
		{
			get
			{
				return prefix;
			}
			set
			{
				prefix = value;
			}
		}
		public virtual bool Overwrite
		{
			get
			{
				return overwrite;
			}
			set
			{
				overwrite = value;
			}
		}
		public virtual List<string> Exclusions
		{
			get
			{
				return exclusions;
			}
			set
			{
				exclusions = value;
			}
		}
		public virtual bool Compress
		{
			get
			{
				return compress;
			}
			set
			{
				compress = value;
			}
		}
		public virtual string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}
		/// <summary>
		/// The three text fields take their starting value from StringTable.GetEmptyText rather
		/// than from a literal here.
		/// </summary>
		private string outputFolder = StringTable.GetEmptyText();
		private string fileNamePattern = StringTable.GetEmptyText();
		private string prefix = StringTable.GetEmptyText();
		/// <summary>
		/// Overwrite starts true, so a freshly built instance has it on until a caller clears it.
		/// </summary>
		private bool overwrite = true;
		/// <summary>
		/// Exclusions has no initializer, so it stays null until a setter assigns a list; check it
		/// for null before iterating.
		/// </summary>
		private List<string> exclusions;
		/// <summary>
		/// Compress starts false and Password starts null, the language defaults for their types.
		/// </summary>
		private bool compress;
		private string password;
	}
}
