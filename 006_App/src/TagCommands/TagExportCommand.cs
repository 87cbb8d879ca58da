/*
 * Runs one tagging operation on the active Revit document, chosen by the string argument. The
 * argument is compared with string-table entries in a fixed order, and only the first match runs.
 * One value is handled before any settings are read. Every other value first loads the cached
 * settings and applies them, so each tagging call runs with them in place. Any exception from
 * these steps goes to a single error report instead of escaping to Revit.
 */
using Autodesk.Revit.DB;
using System;
using System.Reflection;
using Autodesk.Revit.UI;
using Fentetor.Data;
using App.Strings;
using CommandInfrastructure;
using RevitTagging;
using SettingsModels;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace TagCommands
{
    public class TagExportCommand : CommandBase<string>
    {
        [Obfuscation(ApplyToMembers = false, Exclude = true)]
        public override void Execute(UIApplication uiApp, string args)
        {
            UIDocument uIDocument = uiApp.ActiveUIDocument;
            Document document = uIDocument.Document;
            Application app = document.Application;

            try
            {
                // This check comes before the settings are read, so this action works even when no
                // cached settings exist.
                if (((string)args) == StringTable.LazyString87())
                {
                    TagExtensions2.ShowGridBubbles(document);
                    return;
                }

                SettingsFile optionMemo = TagExtensions3.GetCachedConfig(document);
                // Without cached settings the command ends quietly and nothing is tagged or
                // reported.
                if (optionMemo == null) return;

                // Settings are applied before the branch is chosen, so an argument that matches no
                // entry below still applies them and then does nothing.
                TagExtensions5.ApplyTagSettings(optionMemo);

                if (((string)args) == StringTable.LazyString82())
                {
                    TagExtensions2.TagActiveView(document);
                }
                else if (((string)args) == StringTable.LazyString85())
                {
                    TagExtensions2.TagPickedElements(document);
                }
                else if (((string)args) == StringTable.LazyString83())
                {
                    TagExtensions2.TagCurrentView(document);
                }
                else if (((string)args) == StringTable.LazyString84())
                {
                    TagExtensions2.TagCurrentViewAlt(document);
                }
                else if (((string)args) == StringTable.LazyString76())
                {
                    TagExtensions2.TagWholeDocument(document);
                }
                else if (((string)args) == StringTable.LazyString75())
                {
                    TagExtensions2.TagSelectedElements(document);
                }
                else if (((string)args) == StringTable.LazyString88())
                {
                    TagExtensions2.SaveSnapshot(document);
                }
                else if (((string)args) == StringTable.LazyString73())
                {
                    // Passes TagGroupStyle.Undefined as the group style.
                    TagExtensions2.TagRemainingViews(document, TagGroupStyle.Undefined);
                }
            }
            catch (Exception ex)
            {
                // This catches failures from settings loading as well as from the tagging calls,
                // passing true as the second argument.
                TagExtensions2.ReportError(ex, true);
            }
        }
    }
}
