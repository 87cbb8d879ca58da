/*
 * Converts colors between System.Drawing and WPF media types, and builds a form item for a
 * reflected method parameter. CreateParameterItem picks a FormItem subtype by testing the
 * parameter type in a fixed order: integer, floating, bool, string, enum, then any type with
 * exactly one generic argument, which is treated as a collection of that element type. It then
 * sets the parameter name, applies the declared default through ApplyDefaultValue in
 * ValueExtensions, and sets the label. Enum element types go through CreateChoiceList, which
 * builds a closed ChoiceList by reflection and fills it through dynamic calls.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using Contouring.Text;
using Diagnostics2;
using PageLayouts;
using Annotations2;
using App.Reflection;
using SettingsModels;
using System.Windows;


namespace App.Features
{
    public static class ParameterExtensions
    {
        public static System.Drawing.Color ToDrawingColor(this SolidColorBrush b)
        {
            // A null brush maps to white. The three-argument FromArgb gives an opaque color, so
            // brush alpha is dropped.
            if (b == null) return System.Drawing.Color.White;
            return System.Drawing.Color.FromArgb(b.Color.R, b.Color.G, b.Color.B);
        }

        /// <summary>
        /// Source alpha is ignored; FromRgb always yields an opaque color.
        /// </summary>
        public static SolidColorBrush ToSolidBrush(this System.Drawing.Color b) => new SolidColorBrush(
                Color.FromRgb(b.R, b.G, b.B));

        public static Color ToMediaColor(this System.Drawing.Color b) => Color.FromRgb(b.R, b.G, b.B);

        /// <summary>
        /// A non-blank c overrides the label. d and e reach only floating and floating-list items.
        /// Unmatched types return null; arrays also return null because they have no generic
        /// arguments.
        /// </summary>
        public static FormItem CreateParameterItem(this System.Reflection.ParameterInfo b, string c = "",
            double d = double.NaN, PageSettings e = null)
        {
            if (b == null) return null;
            FormItem f = null;
            if (b.ParameterType.IsIntegerType(false)) f = new NamedIndex();
            else if (b.ParameterType.IsFloatingType()) f = new MeasurementSetting
                {Scale = d, Layout = e};
            else if (b.ParameterType == typeof(bool)) f = new ToggleSetting();
            else if (b.ParameterType == typeof(string))
                if (WpfExtensions.HasNamedMarkerAttribute((System.Reflection.MethodInfo) b.Member, b.Name)) f = new LabelledPair();
                else if (WpfExtensions.HasNamedTagAttribute((System.Reflection.MethodInfo) b.Member, b.Name))
                    f = new PathListSetting
                        {Paths = WpfExtensions.GetParameterAttributeValue(b)};
                else f = new TextPair();
            else if (b.ParameterType.IsEnum)
            {
                // Each option's name is the value's Group attribute text when present, otherwise
                // its readable label.
                var g = b.ParameterType.GetEnumValues().Cast<Enum>()
                    .Select(v => new OptionValue {Value = v, Name = v.GetEnumLabel()}).ToList();
                
                f = new OptionSetting {Options = g};
            }
            else if (b.ParameterType.GetGenericArguments().Length == 1)
            {
                var h = b.ParameterType.GetGenericArguments()[0];
                // Enum elements need a ChoiceList closed over that enum type, so it is built
                // reflectively.
                if (h.IsEnum) f = CreateChoiceList(h);
                else if (h.IsIntegerType(false)) f = new IntListSetting();
                else if (h.IsFloatingType()) f = new MultiMeasurementSetting
                    {Scale = d, Layout = e};
                else if (h == typeof(string))
                    if (WpfExtensions.HasNamedMarkerAttribute((System.Reflection.MethodInfo) b.Member, b.Name)) f = new ExtendedStringList();
                    else if (WpfExtensions.HasNamedTagAttribute((System.Reflection.MethodInfo) b.Member, b.Name))
                        f = new ArrayStringSetting
                            {Values = WpfExtensions.GetParameterAttributeValue(b)};
                    else f = new StringListSetting();
            }

            if (f != null)
            {
                f.ParameterName = b.Name;
                // The default is applied only when the parameter declares one.
                if (b.HasDefaultValue) f.ApplyDefaultValue(b.DefaultValue);
                // A null, empty or whitespace c falls back to the parameter's display name.
                f.Label = string.IsNullOrWhiteSpace(c) ? b.GetDisplayName(true) : c;
            }

            return f;
        }

        private static FormItem CreateChoiceList(Type b)
        {
            // The list is closed over enum type b, and one TreeNode of the same type is added per
            // enum value.
            var c = typeof(ChoiceList<>).MakeGenericType(b);
            object d = Activator.CreateInstance(c);
            foreach (dynamic f in Enum.GetValues(b))
            {
                // g serves both as the node's Name and as the key passed with the node to the
                // member fetched by GetMemberValue.
                string g = WpfExtensions.ToReadableLabel(f.x2d487ef37f8477a8());
                dynamic h = Activator.CreateInstance(typeof(Indexing.TreeNode<>).MakeGenericType(b));
                h.Name = g;
                h.x8e37953d23daca5f = f;
                GetMemberValue(d, StringTable.Text556()).x9fd728c66c9a256b(g, h);
            }

            // If the constructed ChoiceList is not a FormItem, the as cast yields null.
            return d as FormItem;
        }

        /// <summary>
        /// Reads a member by a runtime name string through the C# runtime binder. This is the same
        /// as dynamic member access, with ParameterExtensions as the context that decides
        /// accessibility.
        /// </summary>
        private static dynamic GetMemberValue(object target, string memberName)
        {
            var site = CallSite<Func<CallSite, object, object>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
                    Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, memberName, typeof(ParameterExtensions),
                    new[]
                    {
                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(
                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)
                    }));
            return site.Target(site, target);
        }

        private static string GetEnumLabel(this Enum b)
        {
            // Values come from GetEnumValues, so each ToString names a declared field for
            // GetField.
            if (b.GetType().GetField(b.ToString()).GetCustomAttributes(typeof(GroupAttribute), false) is GroupAttribute[] c &&
                c.Length > 0) return c[0].Group;
            return WpfExtensions.ToReadableLabel(b.ToString());
        }
    }
}
