namespace App.Measures
{
    public interface IMeasureRange : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// Both bounds are read-only through this interface, so values are set by the implementing
        /// type.
        /// </summary>
        [x5103e3473ab4d3a4.ExposedAttribute]
        double Minimum
        {
            get;
        }
        [x5103e3473ab4d3a4.ExposedAttribute]
        double Maximum
        {
            get;
        }
    }
}
