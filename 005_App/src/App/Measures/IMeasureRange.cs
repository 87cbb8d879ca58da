/*
 * Read-only contract for a minimum and a maximum, both marked with the Exposed tag.
 */
namespace App.Measures
{
    public interface IMeasureRange : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// Nothing here requires Minimum to be less than or equal to Maximum.
        /// </summary>
        [PropertyTags.ExposedAttribute]
        double Minimum
        {
            get;
        }
        [PropertyTags.ExposedAttribute]
        double Maximum
        {
            get;
        }
    }
}
