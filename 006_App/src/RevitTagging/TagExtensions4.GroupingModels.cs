/*
 * Builds tag settings objects from Revit family symbols and from the view-set editor, and wraps
 * saved host options back into an editor view model.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using App.ElementExport;
using CategoryEditor;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        /// <summary>
        /// The type name is split on ':'. For "Door Tag:Standard", FamilyName becomes "Door Tag"
        /// and TypeName becomes "Standard". A name with no colon puts the whole name in both
        /// fields, and "A:B:C" gives A and C. SortOrder comes from the symbol's element id value.
        /// </summary>
        public static TagFilterSettings ToTagTypeModel(this FamilySymbol symbol, BuiltInCategory category, bool showLeader)
        {
            string name = TagExtensions3.GetTypeName(symbol);
            string[] parts = name.Split(':');
            return new TagFilterSettings
            {
                Name = name,
                TypeName = parts.Last(),
                FamilyName = parts.First(),
                SortOrder = CurveProvider.GetIdValue(symbol.Id),
                ShowLeader = showLeader,
                ShowEndpoint = ActiveViewAccessor.HasEndpoint(symbol),
                ShowLabel = CategoryMap.LabelCategories.Contains(category)
            };
        }

        /// <summary>
        /// Only checked views are kept, and each is stored as the numeric id value of its sheet
        /// element.
        /// </summary>
        public static HostOptions ToGroupingSettings(this ViewSetEditorViewModel view)
        {
            return new HostOptions
            {
                ShowHost = view.GroupHosts,
                AutoSize = view.CloseLastTaggedView,
                ContainerType = view.GroupType,
                HostIds = view.Views
                    .Where(v => v.IsChecked)
                    .Select(v => CurveProvider.GetIdValue(v.SheetElementId))
                    .ToList()
            };
        }

        public static ViewSetEditorViewModel ToGroupingModel(this HostOptions options)
        {
            return new ViewSetEditorViewModel(options);
        }
    }
}
