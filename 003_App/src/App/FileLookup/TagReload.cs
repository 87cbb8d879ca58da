/*
 * Keeps a settings file that holds a list of names, and formats a report from a Candidate.
 * AddToList and RemoveFromList each load the current AppSettings from PathIndex, or use a new one
 * when nothing loads, change its DfI list, and pass it to SaveList with replacement allowed.
 * SaveList checks every name, writes the model as JSON to PathIndex.SettingsPath and, when asked,
 * calls PathIndex.ReloadIndex. BuildReport works on its own, reading a Candidate by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.IO;
using Links2;
using BsonCodec;
using Diagnostics2;


namespace App.FileLookup
{
    public static class ListFile
    {
        public static bool AddToList(string catName, bool initialize = true)
        {
            // A rejected name returns false before the settings are even loaded, so nothing is
            // written.
            if (!PathIndex.IsNotNestedInRoot(catName))
                return false;

            AppSettings model = PathIndex.LoadSettings();

            if (model == null)
            {
                model = new AppSettings();
            }

            model.DfI.Add(catName);

            return SaveList(model, true, initialize);
        }

        public static bool RemoveFromList(string catName, bool initialize = true)
        {
            if (string.IsNullOrEmpty(catName))
            {
                Logger.LogError("catName is null or empty");
                return false;
            }

            AppSettings model = PathIndex.LoadSettings() ?? new AppSettings();

            // A name that is not in the list gives a warning and returns false, and the file is
            // left as it was.
            if (!model.DfI.Contains(catName))
            {
                Logger.LogWarning("can not remove: catName is not found");
                return false;
            }

            model.DfI.Remove(catName);

            return SaveList(model, true, initialize);
        }

        public static bool SaveList(AppSettings model, bool replaceExisting = false, bool initialize = true)
        {
            if (model == null)
            {
                Logger.LogError("model is null");
                return false;
            }

            // One invalid name rejects the whole model before the existing file is touched.
            if (model.DfI.Any(name => !PathIndex.IsNotNestedInRoot(name)))
                return false;

            // Without replaceExisting, an existing file makes the save fail; with it, the old file
            // is deleted and then rewritten.
            if (File.Exists(PathIndex.SettingsPath))
            {
                if (!replaceExisting)
                {
                    Logger.LogError("tag specs file already exists");
                    return false;
                }

                File.Delete(PathIndex.SettingsPath);
            }


            if (!Directory.Exists(Path.GetDirectoryName(PathIndex.SettingsPath)))
                Directory.CreateDirectory(Path.GetDirectoryName(PathIndex.SettingsPath));

            File.WriteAllText(PathIndex.SettingsPath, BsonExtensions.ToJsonText(model));

            // The reload runs only after the new text is on disk, and only when initialize is
            // true.
            if (initialize)
                PathIndex.ReloadIndex();

            return true;
        }
    }

    public static class ReportExtensions
    {
        public static string BuildReport(this Candidate info)
        {
            if (info == null)
            {
                Logger.LogError("info is null");
                return string.Empty;
            }

            string toLog = string.Empty;

            // Only public string properties are read, and blank or whitespace values are skipped,
            // so a Candidate with one set property gives a single "Name: value" line.
            foreach (var prop in info.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                var propVal = prop.GetGetMethod().Invoke(info, null) as string;
                if (!string.IsNullOrWhiteSpace(propVal))
                    toLog += prop.Name + ": " + propVal + Environment.NewLine;
            }

            // The field whose name matches Dli's text is looked up on Dli's own type, and its
            // DescriptionAttribute supplies the reason; with no such field or attribute, msg is
            // null and no reason line is added.
            var msg = ((object)info.Dli).GetType()
                .GetField(info.Dli.ToString())?
                .GetCustomAttribute<DescriptionAttribute>()?
                .Description;

            if (msg != null)
                toLog += Environment.NewLine + "Failed Reason: " + info.Dli + " " + msg + Environment.NewLine;

            return toLog;
        }
    }
}
