/*
 * Holds one element entry for a PageEntry list: a name, the element's ElementId and an active
 * flag. Each setter only stores its value and raises no change notification.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Commands;
using Newtonsoft.Json;
using CategoryEditor;


namespace App.ElementExport

{
    [System.Serializable]
    public class TagElementItem : PageEntry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId elementId;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string Name
        {
            get => name;
            set => name = value;
        }

        public ElementId ElementId
        {
            get => elementId;
            set => elementId = value;
        }

        /// <summary>
        /// IsActive starts false until a caller sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isActive;
        public bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }
    }
}
