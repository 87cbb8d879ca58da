/*
 * Builds ColumnSpec values from a name, a reflected property or a reflected parameter; each path
 * sets Alignment to Phase2.Stop.
 */
using System;
using System.Reflection;
using App.Queries;
using Reflection.Documentation;

namespace ObjectDiffing {
	public static class DescriptorFactory {
		/// <summary>
		/// A null type falls back to object, so TargetType is never null here.
		/// </summary>
		public static ColumnSpec CreateDescriptor(string a, Type b = null, Phase2 c = Phase2.Stop) => new ColumnSpec() {
			Description = a,
			TargetType = b ?? typeof(object),
			Alignment = c
		};
		public static ColumnSpec FromProperty(this PropertyInfo a, object b = null) {
			ColumnSpec  x = new ColumnSpec() {
				Description = a.Name,
				TargetType = a.PropertyType,
				Caption = ReflectionHelpers.GetObjectDocumentation((object)a),
				Alignment = Phase2.Stop,
				Sortable = ReflectionHelpers.HasPropertyMarker(a),
				Format = ReflectionHelpers.GetPropertyDocumentation(a)
			};
			// With an instance, the column becomes visible and DefaultValue is read through the
			// property getter.
			if (b != null) {
				x.Visible = true;
				x.DefaultValue = a.GetValue(b);
			}
			return x;
		}
		public static ColumnSpec FromParameter(this ParameterInfo a, string b = "") {
			Type value = a.ParameterType;
			// A ref or out parameter reports Int32& rather than Int32; unwrapping gives the plain
			// element type.
			if (value.IsByRef && value.HasElementType) value = value.GetElementType();
			// Visible and Sortable are opposites here.
			return new ColumnSpec() {
				Description = a.Name,
				TargetType = value,
				Caption = b,
				Alignment = Phase2.Stop,
				Visible = a.HasDefaultValue,
				Sortable = !a.HasDefaultValue,
				DefaultValue = a.DefaultValue
			};
		}
	}
}
