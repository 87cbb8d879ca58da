using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App.Model;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using ScheduleModel;
using Sessions;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {

        static partial void ReadSettingsForReport(ref string settingsJson)
        {
            ModelRegistry registry = ModelRegistry.Instance;
            SettingsFile primary = registry?.Primary;
            settingsJson = primary == null ? null : TagExtensions4.SerializeTagGroup(primary);
        }

        public static void SaveSnapshot(this Document doc)
        {
            doc.WriteSnapshot(ModelRegistry.Instance.Primary);
        }

        private static void WriteSnapshot(this Document doc, SettingsFile settings)
        {
            // With no schema, the method returns before leader ids are captured, so there is
            // nothing to restore afterwards.
            Schema schema = TagExtensions3.FindSchema(doc, true);
            if (schema == null)
            {
                return;
            }
            // Leader ids are captured before serialization and restored after the transaction.
            // This keeps the paired calls around the whole save; an exception inside the
            // transaction would skip the restore.
            TagExtensions5.CaptureLeaderIds(settings);
            using (var t = new Transaction(doc, StringTable.LazyString349()))
            {
                t.Start();
                DataStorage mySmallData = TagExtensions3.FindDataStorage(doc, schema, true);
                var entity = new Entity(schema);
                entity.Set(TagStorageFields.dataFieldName, TagExtensions3.GetStorageKey(doc));
                // TypeNameHandling.All writes type names into the JSON. Whatever reads this
                // storage back needs matching type handling to rebuild the derived types.
                var serializerSettings = new JsonSerializerSettings() { Formatting = Formatting.Indented, TypeNameHandling = TypeNameHandling.All };
                // This fallback text is stored when serialization throws, so the entity is still
                // written and the transaction still commits.
                string jsonString = StringTable.LazyString68();
                try
                {
                    jsonString = JsonConvert.SerializeObject(settings, serializerSettings);
                    jsonString = TagExtensions5.AddEmptyJsonArrays(jsonString);
                }
                catch (Exception e)
                {
                    Console.WriteLine(StringTable.LazyString350());
                    Console.WriteLine(e.Message);
                }
                entity.Set(TagStorageFields.dataJsonField, jsonString);
                mySmallData.SetEntity(entity);
                t.Commit();
            }
            TagExtensions5.RestoreLeaderIds(settings);
        }

    }
}
