/*
 * Holds twenty-four independent doubles, Value01 through Value24, each settable and zero until
 * assigned. There is no array or indexer over them, so code reads and writes each one by name, and
 * changing the count means adding or removing whole properties.
 */
using ModelBases;

namespace App.Models
{
    public class ValueGrid : IConfigurable, IEntity
    {
        /// <summary>
        /// Names are padded to two digits, so sorting the property names as text puts Value01
        /// through Value24 in numeric order.
        /// </summary>
        public virtual double Value01 { get; set; } = 0;

        public virtual double Value02 { get; set; } = 0;

        public virtual double Value03 { get; set; } = 0;

        public virtual double Value04 { get; set; } = 0;

        public virtual double Value05 { get; set; } = 0;

        public virtual double Value06 { get; set; } = 0;

        public virtual double Value07 { get; set; } = 0;

        public virtual double Value08 { get; set; } = 0;

        public virtual double Value09 { get; set; } = 0;

        public virtual double Value10 { get; set; } = 0;

        public virtual double Value11 { get; set; } = 0;

        public virtual double Value12 { get; set; } = 0;

        public virtual double Value13 { get; set; } = 0;

        public virtual double Value14 { get; set; } = 0;

        public virtual double Value15 { get; set; } = 0;

        public virtual double Value16 { get; set; } = 0;

        public virtual double Value17 { get; set; } = 0;

        public virtual double Value18 { get; set; } = 0;

        public virtual double Value19 { get; set; } = 0;

        public virtual double Value20 { get; set; } = 0;

        public virtual double Value21 { get; set; } = 0;

        public virtual double Value22 { get; set; } = 0;

        public virtual double Value23 { get; set; } = 0;

        public virtual double Value24 { get; set; } = 0;

        /// <summary>
        /// The public parameterless constructor creates an instance with every value at its zero
        /// default.
        /// </summary>
        public ValueGrid ()
        {
        }
    }
}
