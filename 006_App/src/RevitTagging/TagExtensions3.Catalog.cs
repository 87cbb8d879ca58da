using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Newtonsoft.Json;
using static Fentetor.App;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using RequestModel;
using ScheduleModel;
using Sessions;
using SettingsModels;
using TagCommands;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
    public static partial class TagExtensions3
    {
        public static string ToCoordinateString(this Candidate point) => string.Format(StringTable.LazyString375(), point.GetX(), point.GetY(), point.GetZ());

        public static double GetTagAngle(this ViewMode viewMode) => viewMode switch
        {
            ViewMode.Wide => 0,
            ViewMode.Medium => 90,
            _ => 45,
        };

        public static (bool TaggingCanSuspend, bool TaggingCanSwing, bool RackCanSwing, bool AdjacentRackCanPersist) GetTagFlags(this BuiltInCategory builtInCategory)
        {
            bool taggingCanSuspend;
            bool taggingCanSwing;
            bool rackCanSwing;
            bool adjacentRackCanPersist;

            if (CategoryMap.WideCategories.Contains(builtInCategory))
            {
                taggingCanSuspend = true;
                taggingCanSwing = false;
                rackCanSwing = false;
                adjacentRackCanPersist = true;
            }
            else if (CategoryMap.MediumCategories.Contains(builtInCategory))
            {
                taggingCanSuspend = true;
                taggingCanSwing = true;
                rackCanSwing = true;
                adjacentRackCanPersist = false;
            }
            else
            {
                taggingCanSuspend = true;
                taggingCanSwing = true;
                rackCanSwing = false;
                adjacentRackCanPersist = true;
            }
            return (taggingCanSuspend, taggingCanSwing, rackCanSwing, adjacentRackCanPersist);
        }

        public static List<ExportOption> GetParameterItems(this BuiltInCategory builtInCategory)
        {
            Document doc = cFe.Document;
            Element firstEle = new FilteredElementCollector(doc).OfCategory(builtInCategory).WhereElementIsNotElementType().FirstOrDefault();

            if (firstEle == null)
                return new List<ExportOption>();

            List<StorageType> storageTypes = new List<StorageType>
            {
                StorageType.Double,
                StorageType.Integer,
                StorageType.String
            };

            List<ExportOption> result = new List<ExportOption>();

            foreach (Parameter parameter in firstEle.Parameters)
            {
                StorageType parameterStorageType = parameter.StorageType;

                if (!storageTypes.Contains(parameterStorageType))
                    continue;

                string parameterName = parameter.Definition?.Name;

                if (parameterName == null)
                    continue;

                result.Add(new ExportOption()
                {
                    Name = parameterName,
                    SortOrder = (int)parameterStorageType,
                    IsHidden = parameterStorageType == StorageType.Double,
                });
            }
            result = result.OrderBy(q => q.Name).ToList();
            result.Insert(0, new ExportOption()
            {
                Name = StringTable.LazyString212(),
                IsRequired = true
            });

            return result;
        }

        public static bool IsAssemblyLoaded(this string assemblyName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Any(assembly => string.Equals(assembly.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
        }

        public static List<Element> GetSelectionFilterElements(this Document doc, string filterName)
        {
            var selectionFilter = new FilteredElementCollector(doc)
                .OfClass(typeof(SelectionFilterElement))
                .FirstOrDefault(e => e.Name == filterName) as SelectionFilterElement;
            if (selectionFilter == null)
                return null;
            return selectionFilter.GetElementIds().Select(id => doc.GetElement(id)).ToList();
        }

        private static Type FindType(this string typeName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.Name == typeName)
                    return type;
            }
            return null;
        }

        public static string GetHardwareSerial()
        {
            try
            {
                string query = StringTable.LazyString389();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    return managementObject[StringTable.LazyString214()].ToString();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static string GetLengthUnitLabel()
        {
            ForgeTypeId unitTypeId = GetLengthUnitId();
            string label = LabelUtils.GetLabelForUnit(unitTypeId);
            return label.ToLower();
        }

        public static List<string> GetMatchingResourceNames()
        {
            string[] resourceNames = ReadResourceStrings();
            string pattern = StringTable.LazyString395();
            Regex regex = new Regex(pattern);
            List<string> result = new List<string>();
            foreach (string resourceName in resourceNames)
            {
                Match match = regex.Match(resourceName);
                if (match.Success)
                {
                    result.Add(resourceName.Replace(StringTable.LazyString396(), StringTable.LazyString68()).Replace(StringTable.LazyString397(), StringTable.LazyString68()));
                }
            }
            return result;
        }

        public static string[] ReadResourceStrings()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = assembly.GetName().Name + StringTable.LazyString398();
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                using (ResourceReader reader = new ResourceReader(stream))
                {
                    return reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();
                }
            }
        }

        public static List<TagTargetType> GetTargetTypes(this ViewMode viewMode)
        {
            List<TagTargetType> targetTypes = new List<TagTargetType>() { TagTargetType.TagIndividualHosts };
            if (viewMode != ViewMode.Wide)
            {
                targetTypes.Add(TagTargetType.TagGroupedHosts);
            }
            if (viewMode == ViewMode.Small)
            {
                targetTypes.Add(TagTargetType.TagTypicalHosts);
            }
            else if (viewMode == ViewMode.Medium)
            {
                targetTypes.Add(TagTargetType.TagVerticalHosts);
            }
            return targetTypes;
        }
    }
}
