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

namespace RevitTagging
{
    public static partial class TagExtensions2
    {


        public static void OpenStoredSettings()
        {
            var document = Fentetor.App.cFe.Document;
            var title = TagExtensions3.GetDocumentTitle(document);
            Dictionary<string, SettingsFile> lookup = ModelRegistry.Instance
               .Lookup;

            // Stored settings are used only when their defaults flag is set; otherwise the cached
            // configuration for the document is tried instead.
            if (!lookup.TryGetValue(title, out var settings) || !settings.UseDefaults)
                settings = TagExtensions3.GetCachedConfig(document);
            // Nothing opens unless the settings that end up chosen also ask for defaults.
            if (settings == null || !settings.UseDefaults)
                return;
            settings.Session = TagExtensions4.ToGroupingModel(settings.Layout);
            Fentetor.App.cFe.ShowWindow(new ColumnWindow(), false);
        }

    }
}
