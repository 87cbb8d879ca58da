// The contracts that the command settings (pipe and duct insulation networks, room display, script
// descriptors) list in their base lists, the unit description of a report column, and the
// namespaces the commands' files import that hold no built type.
using Autodesk.Revit.DB;

namespace App.Owners
{
    /// <summary>
    /// The command settings; they are the settings the start's store (part 001's PaneRegistry)
    /// registers, keeps and saves.
    /// </summary>
    public interface CommandArgs : global::Configuration.IValidatable, global::App.Contracts3.Command { }
}

namespace ScriptDescriptors
{
    public interface IScriptDescriptor : global::Configuration.IValidatable, global::App.Contracts3.Command { }
}

namespace CollectionModels
{
    public interface Ka { }
}

namespace App.Scheduling
{
    /// <summary>
    /// How a report column's values are shown: the spec and the document whose units format them.
    /// Without a spec (or with one the units do not measure) values stay in internal units and the
    /// header is empty.
    /// </summary>
    public class UnitSpec
    {
        public UnitSpec(ForgeTypeId spec, Document document)
        {
            Spec = spec;
            Document = document;
            if (spec != null && document != null && UnitUtils.IsMeasurableSpec(spec))
            {
                Format = document.GetUnits().GetFormatOptions(spec);
                Unit = Format.GetUnitTypeId();
            }
        }

        public ForgeTypeId Spec { get; }

        public Document Document { get; }

        /// <summary>The document's display format of the spec (unit and rounding); null without a measurable spec.</summary>
        public FormatOptions Format { get; }

        /// <summary>The unit values are converted to; null keeps internal units.</summary>
        public ForgeTypeId Unit { get; }

        /// <summary>The unit's label.</summary>
        public string Symbol => Unit == null ? string.Empty : LabelUtils.GetLabelForUnit(Unit);

        /// <summary>The rounding step of the format.</summary>
        public double Precision => Format?.Accuracy ?? 0.0;

        /// <summary>The column header: the spec's label and the unit's.</summary>
        public string Header => Spec == null || Unit == null ? string.Empty : LabelUtils.GetLabelForSpec(Spec) + " [" + Symbol + "]";
    }
}

namespace UiResources { }
namespace UiHelpers { }
namespace SpecModels { }
namespace ParameterFilters { }
namespace Formatting { }
namespace Presentation { }
namespace Comparison { }
namespace App.Comparison { }
namespace Attributes { }
