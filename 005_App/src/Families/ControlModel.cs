// The setting items the settings dialogs turn into WPF controls
// (App/FormHelpers/ControlFactory.ToControl dispatches on the item's runtime type).
namespace Families
{
    public interface ControlModel { }
}
