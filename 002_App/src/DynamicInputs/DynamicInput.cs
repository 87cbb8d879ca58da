namespace DynamicInputs
{
    /// <summary>
    /// An input whose summaries are chosen by its runtime type (assemblies, groups, positions).
    /// </summary>
    public interface DynamicInput { }
}
