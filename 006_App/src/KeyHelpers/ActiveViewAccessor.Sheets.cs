using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>The sheet and key queries of the tool's dialogs (TagDialogHandler, TagSheetViews).</summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The views placed on the sheet.</summary>
        public static List<View> GetPlacedViews(ViewSheet sheet) => sheet.GetAllPlacedViews().Select(id => sheet.Document.GetElement(id)).OfType<View>().ToList();

    }
}
