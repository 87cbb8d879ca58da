/*
 * Holds one view or sheet row for a PageEntry list: its Revit ViewType, name, sheet number, sheet
 * name and sheet element id. Each property only stores its value and raises no change
 * notification, so a bound view does not refresh when one is set later.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Commands;

namespace App.ElementExport

{
    /// <summary>
    /// Marked serializable; its fields are a ViewType, three strings and an ElementId.
    /// </summary>
    [System.Serializable]
    public class ViewSheetItem : PageEntry
    {
        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ViewType Type
        {
            get => type;
            set => type = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ViewType type;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string Name
        {
            get => name;
            set => name = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string SheetNumber
        {
            get => sheetNumber;
            set => sheetNumber = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sheetNumber;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string SheetName
        {
            get => sheetName;
            set => sheetName = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sheetName;

        /// <summary>
        /// SheetElementId stays null until a caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId sheetElementId;

        public ElementId SheetElementId
        {
            get => sheetElementId;
            set => sheetElementId = value;
        }
    }
}
