/*
 * Holds a plot title and scale; Scale is NaN until assigned.
 */
using Core;

namespace App.Lookups
{
    public class PlotSettings : IDescribable
    {
        public virtual double Scale { get; set; } = double.NaN;

        public virtual string Title { get; set; } = string.Empty;
    }
}
