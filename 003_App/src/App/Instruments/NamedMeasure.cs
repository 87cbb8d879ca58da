/*
 * Pairs a changeable name with a numeric weight, and both are set after construction.
 */
using Annotations4;
using App.Core;
using Contouring.Text;

namespace App.Instruments
{
    public class NamedMeasure : EntityBase
    {
        public NamedMeasure()
        {
        }

        /// <summary>
        /// The name starts as the value returned by StringTable.GetString1.
        /// </summary>
        public override string Name { get; set; } = StringTable.GetString1();

        [IndexLabelTag]
        public virtual double Weight { get; set; }
    }
}
