// Missing own types written from their callers: the contracts that the command settings (pipe
// and duct insulation networks, room display, script descriptors) list in their base lists, and the
// unit description of a report column.
using Autodesk.Revit.DB;

namespace App.Owners
{
    public interface CommandArgs { }
}

namespace ScriptDescriptors
{
    public interface IScriptDescriptor { }
}

namespace CollectionModels
{
    public interface InsulationSettings { }

    public interface Ka { }
}

namespace App.Scheduling
{
    /// <summary>How a report column's values are shown: the spec and the document whose units format them.</summary>
    public class UnitSpec
    {
        public UnitSpec(ForgeTypeId spec, Document document) { Spec = spec; Document = document; }

        public ForgeTypeId Spec { get; }

        public Document Document { get; }
    }
}

namespace UiResources { }
namespace UiHelpers { }
namespace SpecModels { }
namespace ParameterFilters { }
namespace Formatting { }
namespace Presentation { }
