/*
 * Gathers user input for tag commands in Revit: a point, a set of tags, or a single tag. Each
 * handled problem is written to the WarningCollector and the method returns null instead of
 * throwing. PickTaggedElements first reuses the tags already in the current selection. Only when
 * that selection holds no tags does it show a hideable hint window and then an interactive pick
 * limited by TagSelectionFilter. The picked tags are sorted into orphaned, pinned, other-view and
 * usable groups, and the rejected counts are reported. Both tag pickers share BelongsToView, which
 * accepts a tag owned by the active view or by its primary view.
 */
using App.Strings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LengthTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Interop;
using Fentetor.Hints;

namespace TagAlignment.Interaction
{
    internal static class PointPicker
    {
        /// <summary>
        /// Returns the picked point. It returns null only when Revit throws
        /// InvalidOperationException while the active view is a View3D. The same exception in any
        /// other view, and every other exception, reaches the caller.
        /// </summary>
        public static XYZ PickPointOrCancel(UIDocument uiDocument, WarningCollector reporter, string prompt)
        {
            XYZ result;
            try
            {
                result = uiDocument.Selection.PickPoint(prompt);
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException) when (uiDocument.ActiveView is View3D)
            {
                reporter.AddMessage(StringTable.LazyString444());
                result = null;
            }
            return result;
        }
    }

    internal class TagSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Only IndependentTag elements can be picked. AllowReference rejects every reference, so
        /// picks resolve to whole elements only.
        /// </summary>
        public bool AllowElement(Element element)
        {
            return element is IndependentTag;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    internal static class TagPicker
    {
        /// <summary>
        /// A null result always comes with a message in the reporter. nextSteps is used only to
        /// build the hint text for the interactive pick.
        /// </summary>
        public static List<IndependentTag> PickTaggedElements(UIDocument uiDocument, WarningCollector reporter, string prompt, params string[] nextSteps)
        {
            Document document = uiDocument.Document;
            View activeView = document.ActiveView;
            if (!IsSupportedView(activeView))
            {
                reporter.AddMessage(StringTable.LazyString453());
                return null;
            }
            Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
            // Elements in the existing selection that are not tags are dropped without any
            // message.
            List<IndependentTag> tags = selection.GetElementIds().Select((ElementId id) => document.GetElement(id)).OfType<IndependentTag>().ToList();
            if (tags.Count == 0)
            {
                // The hint is shown before PickObjects, so the user reads the steps before the
                // pick begins.
                HideSelectionHint.ShowHideHint(prompt, nextSteps);
                IList<Reference> pickedReferences = selection.PickObjects(ObjectType.Element, new TagSelectionFilter(), prompt);
                if (pickedReferences != null)
                {
                    tags = pickedReferences.Select((Reference reference) => document.GetElement(reference)).OfType<IndependentTag>().ToList();
                }
            }
            if (tags.Count == 0)
            {
                reporter.AddMessage(StringTable.LazyString454());
                return null;
            }
            List<IndependentTag> usableTags = new List<IndependentTag>();
            int orphanCount = 0;
            int pinnedCount = 0;
            int otherViewCount = 0;
            // The else-if order counts each tag once, under the first rule it fails. For example,
            // a pinned orphaned tag is counted only as orphaned.
            foreach (IndependentTag tag in tags)
            {
                if (tag.IsOrphaned)
                {
                    orphanCount++;
                }
                else if (tag.Pinned)
                {
                    pinnedCount++;
                }
                else if (!BelongsToView(tag, activeView))
                {
                    otherViewCount++;
                }
                else
                {
                    usableTags.Add(tag);
                }
            }
            // The three counts are reported before the empty-result check, so the user learns why
            // tags were rejected even when none remain.
            reporter.AddCount(StringTable.LazyString455(), orphanCount);
            reporter.AddCount(StringTable.LazyString456(), pinnedCount);
            reporter.AddCount(StringTable.LazyString457(), otherViewCount);
            if (usableTags.Count == 0)
            {
                reporter.AddMessage(StringTable.LazyString458());
                return null;
            }
            return usableTags;
        }

        /// <summary>
        /// Unlike PickTaggedElements, this method does not check for orphaned or pinned tags. It
        /// only requires a tag that belongs to the active view.
        /// </summary>
        public static IndependentTag PickSingleTag(UIDocument uiDocument, WarningCollector reporter, string prompt)
        {
            Document document = uiDocument.Document;
            Reference reference = uiDocument.Selection.PickObject(ObjectType.Element, new TagSelectionFilter(), prompt);
            IndependentTag independentTag = ((reference != null) ? (document.GetElement(reference) as IndependentTag) : null);
            if (independentTag == null)
            {
                reporter.AddMessage(StringTable.LazyString459());
                return null;
            }
            if (!BelongsToView(independentTag, document.ActiveView))
            {
                reporter.AddMessage(StringTable.LazyString460());
                return null;
            }
            return independentTag;
        }

        private static bool IsSupportedView(View view)
        {
            // Other view types are rejected before the selection is read or any pick starts.
            return view is ViewPlan || view is ViewSection || view is ViewDrafting || view is View3D;
        }

        private static bool BelongsToView(IndependentTag tag, View view)
        {
            // Numeric id values are compared. Matching the primary view's id also accepts a tag
            // whose owner is the primary of the active dependent view.
            long ownerViewId = ElementHelpers.CurveProvider.GetIdValue(tag.OwnerViewId);
            return ElementHelpers.CurveProvider.GetIdValue(view.Id) == ownerViewId || ElementHelpers.CurveProvider.GetIdValue(view.GetPrimaryViewId()) == ownerViewId;
        }
    }

    internal static class HideSelectionHint
    {
        public static void ShowHideHint(string prompt, string[] nextSteps)
        {
            // The key keeps only the letters and digits of the prompt, so prompts that differ only
            // in spaces or punctuation share one hidden state. For example, "Pick tags." and "Pick
            // tags" both end in "Picktags".
            string key = StringTable.LazyString445() + new string(prompt.Where(char.IsLetterOrDigit).ToArray<char>());
            if (WindowRegistry.IsHidden(Fentetor.App.Instance, key))
            {
                return;
            }
            HintWindow dialog = new HintWindow(Fentetor.App.Instance, StringTable.LazyString446(), key, BuildHintText(prompt, nextSteps), false);
            // The Revit main window is made the owner so the modal hint stays in front of Revit.
            new WindowInteropHelper(dialog).Owner = Fentetor.App.Instance.MainWindowHandle;
            dialog.ShowDialog();
        }

        private static string BuildHintText(string prompt, string[] nextSteps)
        {
            string firstStep = prompt + StringTable.LazyString447();
            // With no next steps, the prompt is the only line. Otherwise a header shows the total
            // step count, nextSteps.Length + 1, and the following steps are numbered from 2. For
            // example, two next steps give a total of 3, and the steps after the prompt are
            // numbered 2 and 3.
            StringBuilder stringBuilder = new StringBuilder(StringTable.LazyString448() + Environment.NewLine + Environment.NewLine);
            if (nextSteps == null || nextSteps.Length == 0)
            {
                stringBuilder.AppendLine(firstStep);
            }
            else
            {
                stringBuilder.AppendLine(string.Format(StringTable.LazyString449(), nextSteps.Length + 1));
                stringBuilder.AppendLine(StringTable.LazyString450() + firstStep);
                for (int i = 0; i < nextSteps.Length; i++)
                {
                    stringBuilder.AppendLine(string.Format(StringTable.LazyString451(), i + 2, nextSteps[i]));
                }
            }
            stringBuilder.AppendLine();
            stringBuilder.Append(StringTable.LazyString452());
            return stringBuilder.ToString();
        }
    }
}
