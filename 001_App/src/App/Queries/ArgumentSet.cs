/*
 * Holds a list of input types, a list of output types and an untyped Context object, with no logic
 * beyond getting and setting them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Queries;

public class ArgumentSet : EntityBase
	{
		/// <summary>
		/// The setter keeps the caller's list itself, not a copy, so later edits on either side
		/// appear in both.
		/// </summary>
		public List<Type> Inputs
		{
			get
			{
				return this.inputs;
			}
			set
			{
				this.inputs = value;
			}
		}

		public List<Type> Outputs
		{
			get
			{
				return this.outputs;
			}
			set
			{
				this.outputs = value;
			}
		}

		public object Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Type> inputs = new();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Type> outputs = new();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object context = StringTable.Text010();
	}
