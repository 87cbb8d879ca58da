/*
 * Holds one text option entry: the text, a long Spacing value and a rotation flag. All three are
 * plain stored properties that raise no change notification, although the class derives from
 * PageEntry.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Commands;
using Newtonsoft.Json;
using CategoryEditor;

namespace App.ElementExport
{
    public class TagTextOption : PageEntry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string textValue;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string TextValue
        {
            get => textValue;
            set => textValue = value;
        }

        /// <summary>
        /// Spacing is a whole-number long that starts at zero; nothing here checks its range.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long spacing;

        public long Spacing
        {
            get => spacing;
            set => spacing = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isRotated;


        public bool IsRotated
        {
            get => isRotated;
            set => isRotated = value;
        }
    }
}
