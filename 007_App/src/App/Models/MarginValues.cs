/*
 * Holds top and bottom margin values, both settable and both zero until assigned.
 */
using ModelBases;

namespace App.Models
{
    public class MarginValues : IConfigurable, IEntity
    {
        public virtual double Top { get; set; } = 0;

        public virtual double Bottom { get; set; } = 0;

        public MarginValues ()
        {
        }
    }
}
