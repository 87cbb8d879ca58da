/*
 * Two describable color contracts: one holds a single System.Drawing color, and the other maps
 * decimal scale values to colors.
 */
using System.Collections.Generic;

namespace App.Colors
{
    public interface IColorHolder : Core.IDescribable
    {
        System.Drawing.Color Color
        {
            get;
            set;
        }
    }

    public interface IColorMap : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// SortedDictionary keeps its scale keys in ascending order, so enumeration runs from the
        /// lowest scale to the highest.
        /// </summary>
        System.Collections.Generic.SortedDictionary<decimal, System.Drawing.Color> ColorsByScale
        {
            get;
            set;
        }
    }
}
