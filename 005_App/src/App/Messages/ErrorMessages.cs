using System.Dynamic;
using System.CodeDom.Compiler;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using App.Strings;

namespace App.Messages
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
    internal class ErrorMessages
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ErrorMessages() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager { get { return null; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture { get { return null; } set { } }

		internal static string Message01 { get { return StringTable.GetEmptyText(); } }
        internal static string CultureNotSupported { get { return StringTable.GetEmptyText(); } }
        internal static string NoConfigurationFound { get { return StringTable.GetEmptyText(); } }
        internal static string Message04 { get { return StringTable.GetEmptyText(); } }
        internal static string Message05 { get { return StringTable.GetEmptyText(); } }
        internal static string Message06 { get { return StringTable.GetEmptyText(); } }
        internal static string Message07 { get { return StringTable.GetEmptyText(); } }
        internal static string Message08 { get { return StringTable.GetEmptyText(); } }
        internal static string Message09 { get { return StringTable.GetEmptyText(); } }
        internal static string Message10 { get { return StringTable.GetEmptyText(); } }
        internal static string Message11 { get { return StringTable.GetEmptyText(); } }
        internal static string Message12 { get { return StringTable.GetEmptyText(); } }
        internal static string Message13 { get { return StringTable.GetEmptyText(); } }
        internal static string Message14 { get { return StringTable.GetEmptyText(); } }
        internal static string Message15 { get { return StringTable.GetEmptyText(); } }
        internal static string Message16 { get { return StringTable.GetEmptyText(); } }
        internal static string Message17 { get { return StringTable.GetEmptyText(); } }
        internal static string Message18 { get { return StringTable.GetEmptyText(); } }
        internal static string Message19 { get { return StringTable.GetEmptyText(); } }
        internal static string Message20 { get { return StringTable.GetEmptyText(); } }
        internal static string Message21 { get { return StringTable.GetEmptyText(); } }
        internal static string Message22 { get { return StringTable.GetEmptyText(); } }
        internal static string Message23 { get { return StringTable.GetEmptyText(); } }
        internal static string Message24 { get { return StringTable.GetEmptyText(); } }
        internal static string Message25 { get { return StringTable.GetEmptyText(); } }
    }
}
