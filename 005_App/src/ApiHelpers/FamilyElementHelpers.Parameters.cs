// ReadParameterValue of FamilyElementHelpers: the MEP commands read parameters through it.
using Autodesk.Revit.DB;
using App.Sections;
using App.Strings;
using AssemblyHooks;
using Core;
using RevitExtensions;

namespace ApiHelpers
{
    public static partial class FamilyElementHelpers
    {
        public static Pair<bool, object> ReadParameterValue(
            this Element element, OptionalFlag location)
        {
            if (element == null)
            {
                Logger.RecordError(StringTable.GetString1206());
                return null;
            }

            if (string.IsNullOrWhiteSpace(location?.OptionText))
            {
                Logger.RecordError(StringTable.GetString1207());
                return null;
            }

            Autodesk.Revit.DB.Parameter get;
            // IsChosen true reads from the type only; null reads the instance first and then the
            // type; false reads only the instance.
            if (location.IsChosen == true)
            {
                var type = element.Document.GetElement(element.GetTypeId());
                if (type != null) element = type;
                else
                {
                    Logger.RecordNote(
                        $"{StringTable.GetString1208()}{element.Id}{StringTable.GetString1209()}");
                    // A failed lookup returns a pair with false rather than null; null is kept for
                    // bad arguments.
                    return new Pair<bool, object>()
                    {
                        DDD = false,
                        DDd = null
                    };
                }
            }

            get = element?.LookupParameter(location.OptionText);

            if (get == null &&
                location.IsChosen == null)
            {
                // 缺编辑实例 可尝试编辑类型 / 
                // A Missing Instance, Get (Edit) Type Instead
                get = element.Document.GetElement(element.GetTypeId())
                             ?.LookupParameter(location.OptionText);
                if (get != null)
                {
                    Logger.RecordNote(
                        $"{StringTable.GetString1210()}{location.OptionText}{StringTable.GetString1211()}{ElementExtensions2.ToLongId(element.Id)}{StringTable.GetString1212()}");
                }
            }

            if (get == null)
            {
                Logger.RecordNote(
                    $"{StringTable.GetString1208()}{element.Id}{StringTable.GetString1213()}{location.OptionText}{StringTable.Text168()}");

                return new Pair<bool, object>()
                {
                    DDD = false,
                    DDd = null
                };
            }

            return new Pair<bool, object>()
            {
                DDD = true,
                DDd = get
            };
        }
    }
}
