using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {




        /// <summary>
        /// Returns the Payload of the first matching settings type. Any other type, or null, gives
        /// null.
        /// </summary>
        public static global::Configuration2.OptionsBase GetSourceKey(this App.Settings.SettingsBase source) { if (source is App.Settings.ElementOptions elementOptions) return elementOptions.Payload; if (source is App.Settings.ScaledSettings scaledSettings) return scaledSettings.Payload; if (source is App.Settings.TypedSettings typedSettings) return typedSettings.Payload; if (source is App.Settings.NamedOptions namedOptions) return namedOptions.Payload; if (source is App.Settings.GeometrySettings geometrySettings) return geometrySettings.Payload; if (source is App.Settings.DefaultSettings defaultSettings) return defaultSettings.Payload; return null; }

    }
}
