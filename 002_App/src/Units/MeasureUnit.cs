namespace Units
{
    /// <summary>The unit a sample is measured in.</summary>
    public class MeasureUnit : DataEntityBase, IIdentified { }
}
