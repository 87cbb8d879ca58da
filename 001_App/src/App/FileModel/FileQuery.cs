/*
 * Carries the criteria for a file lookup as plain data: a file node, string patterns, and types to
 * include or exclude.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;
using Models5;

namespace App.FileModel
{
	public class FileQuery : IQuery, ConfigBase, IRecord
	{
		public virtual FileNode File { get; set; }
		/// <summary>
		/// The lists start empty, so callers can add to them without a null check.
		/// </summary>
		public virtual List<Type> IncludedTypes { get; set; } = new List<Type>();
		public virtual List<string> Patterns { get; set; } = new List<string>();
		public virtual List<Type> ExcludedTypes { get; set; } = new List<Type>();
	}
}
