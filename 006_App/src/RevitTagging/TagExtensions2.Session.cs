using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Sessions;
using SettingsModels;
using TagCommands;
using Fentetor.Data;
using Fentetor.Data.Enums;
using Fentetor.Dialogs;
using ElementModel;
using KeyHelpers;

namespace RevitTagging
{
    /// <summary>
    /// The settings session: StartTagSession with its start dialog step, and BringToFront.
    /// </summary>
    public static partial class TagExtensions2
    {
        public static void StartTagSession()
        {
            // The category list and map are built once per registry and reused by later sessions.
            if (ModelRegistry.Instance.Entries == null)
            {
                CategoryMap.Categories = ActiveViewAccessor.GetCategoryMap(Fentetor.App.cFe.Document);
                ModelRegistry.Instance.Entries = BuildCategoryList();
            }

            // Only one session window exists at a time; a second request brings the existing one
            // forward.
            if (Fentetor.App.MainWindowInstance != null)
            {
                BringToFront(Fentetor.App.MainWindowInstance);
            }
            else
            {
                var document = Fentetor.App.cFe.Document;
                var title = TagExtensions3.GetDocumentTitle(document);
                Dictionary<string, SettingsFile> lookup = ModelRegistry.Instance.Lookup;
                List<TagSetBase> tagSets = null;
                // A document without a saved configuration gets the start dialog, and any earlier
                // in-memory settings for its title are dropped so the dialog result replaces them.
                if (!TagExtensions3.HasConfiguration(document))
                {
                    if (!ShowStartDialog(document, out tagSets))
                        return;
                    lookup.Remove(title);
                }

                SettingsFile settings;
                // tagSets is non-null only when the dialog produced default tag symbols; starting
                // from scratch or a failed read leaves it null and falls through to loading.
                if (tagSets != null)
                {
                    settings = new SettingsFile();
                    settings.Catalog.Layout.SetCategories(TagHelpers.GetTaggableCategories(document));
                    // Each tag set is routed by its runtime type; a plain TagSetBase matches no
                    // case and is not added.
                    foreach (var tagSet in tagSets)
                        switch (tagSet)
                        {
                            case RowSettings rowSettings:
                                settings.Catalog.Rows.Add(rowSettings);
                                break;
                            case DimensionSettings dimensionSettings:
                                settings.Catalog.Dimensions.Add(dimensionSettings);
                                break;
                            case AlignmentSettings alignmentSettings:
                                settings.Catalog.Leaders.Add(alignmentSettings);
                                break;
                        }

                    lookup[title] = settings;
                }
                else if (!lookup.TryGetValue(title, out settings))
                {
                    settings = TagExtensions3.LoadConfig(document);
                    if (settings == null)
                        settings = new SettingsFile();
                    lookup[title] = settings;
                    // The default grid entry is added only for freshly loaded or created settings.
                    AddDefaultGridEntry(settings);
                }

                ModelRegistry.Instance.Primary = settings;

                settings.Lookup = TagExtensions4.ToTagGroupModel(settings.Catalog, false);
                Fentetor.App.MainWindowInstance = new MainWindow();
                Fentetor.App.cFe.ShowWindow(Fentetor.App.MainWindowInstance, false);
            }
        }

        static bool ShowStartDialog(Document document, out List<TagSetBase> tagSets)
        {
            tagSets = null;
            var dialog = new StartDialog();
            Fentetor.App.cFe.ShowWindow(dialog, false);
            // A closed or cancelled dialog has a null result, which counts as false and aborts the
            // session.
            if (!dialog.DialogResult.GetValueOrDefault())
                return false;
            // Starting from scratch succeeds with tagSets left null.
            if (dialog.StartOption == SettingsStartOption.StartFromScratch)
                return true;
            try
            {
                var activeView = new UIDocument(document).ActiveView;
                // Default tag symbols are read from the active view, so it must be printable.
                if (!TagExtensions3.IsPrintableView(activeView))
                {
                    MessageDialog.Show(TagExtensions3.GetViewSignature(activeView), StringTable.LazyString325(), MessageBoxImage.Asterisk);
                    return false;
                }

                var symbols = TagExtensions3.GetDefaultTagSymbols(document, activeView);
                if (symbols.Count == 0)
                {
                    var message = StringTable.LazyString326();
                    MessageDialog.Show(message, StringTable.LazyString327(), MessageBoxImage.Asterisk);
                    return false;
                }

                // Each symbol becomes a setting card of its category's kind (rows, dimensions or
                // leaders), which StartTagSession files by that type.
                tagSets = symbols.Select(pair =>
                {
                   var tagSet = TagHelpers.CreateTagSetting(pair.Key, pair.Value, true);
                   tagSet.Category = pair.Key;
                   tagSet.TagSymbolId = pair.Value.Id;
                   return tagSet;
                }).ToList();
                return true;
            }
            catch (Exception ex)
            {
                ReportError(ex, false);
                tagSets = null;
                return true;
            }
        }

        static void AddDefaultGridEntry(SettingsFile settings)
        {
            // Because && binds tighter than ||, this returns when both rows and dimensions are
            // empty, or when any leaders exist; otherwise a default row setting is added.
            if (!settings.Catalog.Rows.Any() &&
                !settings.Catalog.Dimensions.Any() ||
                settings.Catalog.Leaders.Any())
                return;

            var defaultSetting = TagHelpers.CreateDefaultTagSetting();
            settings.Catalog.Rows.Add(defaultSetting);
        }

        static List<CategoryInfo> BuildCategoryList()
        {
            var categories = new List<CategoryInfo>();

            foreach (var pair in CategoryMap.Categories)
            {
                var builtInCategory = pair.Key;
                var category = Category.GetCategory(Fentetor.App.cFe.Document, builtInCategory);
                var info = new CategoryInfo
                {
                    Category = category,
                    Name = category.Name,
                    BuiltInCategoryValue = builtInCategory,
                    Group = TagExtensions3.GetTagTargetKind(builtInCategory)
                };
                categories.Add(info);
            }

            // Categories are sorted by display name for presentation.
            return categories.OrderBy(c => c.Name).ToList();
        }

        /// <summary>
        /// Brings a window to the foreground. A minimized window is restored first, because
        /// activating it while minimized would leave it out of sight.
        /// </summary>
        public static void BringToFront(
            this Window w)
        {
            if (w.WindowState == WindowState.Minimized) w.WindowState = WindowState.Normal;
            // Turning Topmost on and then off raises the window above the others without leaving
            // it pinned on top.
            w.Topmost = true;
            w.Topmost = false;
            w.Activate();
        }
    }
}
