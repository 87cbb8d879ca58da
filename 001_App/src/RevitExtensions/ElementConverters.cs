using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {

        /// <summary>
        /// This converts a material into a record with its name, description, material info and
        /// template parameters.
        /// </summary>
        public static App.Model.Records.ExtendedRecord ExportMaterial(this Autodesk.Revit.DB.Material material, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            App.Model.Records.ExtendedRecord result;
            // A null material gives null before the config or cache is touched.
            if(material == null)
            {
                result = null;
            }
            else
            {
                config = Mapping.ModelExtensions.EnsureRoot(config);
                App.Model.Records.ExtendedRecord record = ElementExtensions.GetSingleElementByKey<App.Model.Records.ExtendedRecord>(cache, material.Id);
                bool flag = record != null;
                if (flag)
                {
                    result = record;
                }
                else
                {
                    record = new App.Model.Records.ExtendedRecord();
                    record.Description = material.Name;
                    // The description parameter can be absent, and then Label6 is left unset.
                    // AsValueString gives the display-formatted text.
                    Autodesk.Revit.DB.Parameter parameter = material.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION);
                    bool flag2 = parameter != null;
                    if (flag2)
                    {
                        record.Label6 = parameter.AsValueString();
                    }
                    // The material info is written before the template parameters, and the record
                    // is cached under the material id so each material is converted once.
                    PointTransforms.WriteMaterialInfo(record, material);
                    PointTransforms.WriteParameters(record, material, config.Templates);
                    PointTransforms.AddToCache(cache, material.Id, record);
                    result = record;
                }
            }
            return result;
        }
    }
}
