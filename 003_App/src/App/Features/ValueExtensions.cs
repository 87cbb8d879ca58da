/*
 * Assigns default values to form items and copies state between objects. ApplyDefaultValue
 * dispatches through dynamic to the AssignValue overload that matches the runtime types of item
 * and value. CopyValuesTo copies list elements, or readable and writable properties, between
 * objects of the same runtime type. ToContrastColor picks black or white text against a
 * background.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Contouring.Text;
using Diagnostics2;
using App.Reflection;
using SettingsModels;


namespace App.Features
{
    public static class ValueExtensions
    {
        public static void ApplyDefaultValue(this FormItem a, object b)
        {
            if (a == null || b == null) return;
            // The overload is chosen at runtime from both runtime types. For example, a
            // ToggleSetting with a boxed true reaches the bool overload. If no overload fits, a
            // RuntimeBinderException is thrown.
            AssignValue((dynamic) a, (dynamic) b);
        }

        public static void AssignValue(this ToggleSetting a, bool b) => a.Enabled = b;

        public static void AssignValue(this MeasurementSetting a, double b) => a.Value = b;

        public static void AssignValue(this NamedIndex a, int b) => a.Index = b;

        public static void AssignValue(this TextPair a, string b) => a.First = b;

        public static void AssignValue(this OptionSetting a, object b) => a.Selected = b;

        public static void AssignValue<T>(this ChoiceList<T> a, object b)
        {
        }

        public static void AssignValue<T>(this StringListSetting a, object b)
        {
        }

        /// <summary>
        /// This gives the dynamic call a non-generic target, since T of the generic overload cannot
        /// be inferred from the arguments. It is reachable because the binder context is this
        /// class.
        /// </summary>
        private static void AssignValue(this StringListSetting a, object b) => AssignValue<object>(a, b);

        public static void CopyValuesTo(this object a, object b)
        {
            if (a == null || b == null)
            {
                Logger.LogWarning(StringTable.Text560());
                return;
            }

            var c = a.GetType();
            var b2 = b.GetType();
            // Mismatched types return silently, without the warning that null gets.
            if (c != b2) return;
            var d = c.GetProperties(BindingFlags.Instance |
                                    BindingFlags.Public |
                                    BindingFlags.NonPublic);
            // Lists copy their elements instead of properties. Clearing h first leaves it holding
            // the same item references as a.
            if (typeof(System.Collections.IList).IsAssignableFrom(c))
            {
                var g = a as System.Collections.IList;
                var h = b as System.Collections.IList;
                if (g != null && h != null)
                {
                    h.Clear();
                    foreach (var i in g) h.Add(i);
                }
            }
            else
            {
                foreach (var j in d)
                    if (j.CanRead && j.CanWrite)
                    {
                        // This is a shallow copy that includes non-public properties; reference
                        // values end up shared.
                        var k = j.GetValue(a);
                        j.SetValue(b, k);
                    }
            }
        }


        public static WindowLayoutDefaults EnsureInstance(this WindowLayoutDefaults a)
        {
            if (a == null) a = new WindowLayoutDefaults();
            return a;
        }


        public static Color ToContrastColor(this Color a)
        {
            int greyValue = 0;
            // Weighted luminance in 0..1. Pure red gives 0.299, so the result is white; white
            // gives 1.0, so the result is black.
            var temGrey = (0.299 * a.R + 0.587 * a.G + 0.114 * a.B) / 255;
            if (temGrey > 0.5) greyValue = 0;
            else greyValue = 255;
            return Color.FromRgb((byte) greyValue, (byte) greyValue, (byte) greyValue);
        }
    }
}
