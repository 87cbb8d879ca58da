/*
 * Associates a value, stored as object, with a Type and with a Vector3D Source.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Geometry;

namespace App.Queries;

public class TypeBinding : EntityBase
	{
		public virtual Type ValueType
		{
			get
			{
				return this.valueType;
			}
			set
			{
				this.valueType = value;
			}
		}

		/// <summary>
		/// Nothing checks that Value is an instance of ValueType. Both start null and are set
		/// independently.
		/// </summary>
		public virtual object Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public virtual Vector3D Source
		{
			get
			{
				return this.source;
			}
			set
			{
				this.source = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Type valueType = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object value = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3D source = new();
	}
