using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace App.Core
{
    /// <summary>The tagging summary window: the start's result grid window (ElementSelection.SelectionWindow),
    /// which has this constructor.</summary>
    public class TaggingSummaryWindow : global::ElementSelection.SelectionWindow
    {
        public TaggingSummaryWindow(global::Catalog.ISection<global::Catalog.DataObject> section, List<string> groupableProperties = null, List<string> elementIdProperties = null, bool hideElementIdButtons = false, VirtualizationMode virtualizationMode = VirtualizationMode.Recycling, Style cellStyle = null, bool showExtraColumn = false)
            : base(section, groupableProperties, elementIdProperties, hideElementIdButtons, virtualizationMode, cellStyle, showExtraColumn)
        {
        }
    }
}
