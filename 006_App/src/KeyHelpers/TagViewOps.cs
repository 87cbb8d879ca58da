using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElementModel;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>
    /// The view and context steps of a tagging run over views (TagExtensions2.TagViews).
    /// </summary>
    public static partial class TagViewOps
    {
        /// <summary>Makes the view the active one; with the flag, the window of the view before is closed.</summary>
        public static void ActivateView(Document document, View view, ElementId previousViewId, bool closePrevious)
        {
            UIDocument uiDocument = new UIDocument(document);
            uiDocument.ActiveView = view;
            if (!closePrevious || previousViewId == null || previousViewId == view.Id) return;
            uiDocument.GetOpenUIViews().FirstOrDefault(window => window.ViewId == previousViewId)?.Close();
        }

        /// <summary>The view's state before the run (crop box and crop): the run changes neither here, so nothing is to put back.</summary>
        public static TagRecord RecordViewState(Document document, View view, List<Element> elements) => TagRecord.ForView(view);

        /// <summary>Sets the run's context up for the keys' elements (all the view's elements without keys).</summary>
        public static void PrepareContext(SettingsModels.LayoutRules rules, List<ElementKey> keys, ClashSettings settings) => settings.SetRules(rules);

        /// <summary>Brings the view up to date after the run.</summary>
        public static void RefreshView(Document document, View view) => document.Regenerate();

        /// <summary>The centre of each run item, by key.</summary>
        public static Dictionary<ElementKey, CenterBase> MapCenters(ItemContext context)
        {
            Dictionary<ElementKey, CenterBase> centers = new Dictionary<ElementKey, CenterBase>();
            foreach (TagElement item in context.GetItems()) centers[ActiveViewAccessor.GetKey(item)] = item.GetCenter();
            return centers;
        }

        /// <summary>Each item's host is its centre's element, unless a host was set.</summary>
        public static void AssignHosts(ItemContext context, Dictionary<ElementKey, CenterBase> centers, ClashSettings settings)
        {
            foreach (TagElement item in context.GetItems())
            {
                if (centers.TryGetValue(ActiveViewAccessor.GetKey(item), out CenterBase center)) item.SetHost(item.GetHost() ?? center);
            }
        }

        /// <summary>Orders each source's items along the view's right direction, then up.</summary>
        public static void SortSourceItems(ItemContext context)
        {
            View view = context.GetTransformContext()?.GetView();
            if (view == null) return;
            foreach (ElementSource source in context.GetSources())
            {
                source.Items = source.Items.OrderBy(item => item.GetCenter().GetPoint().DotProduct(view.RightDirection)).ThenBy(item => item.GetCenter().GetPoint().DotProduct(view.UpDirection)).ToList();
            }
        }
    }
}
