namespace Ui.Options
{
    /// <summary>Base of the option controls.</summary>
    public class ControlBase : ModelBase { }
}
