/*
 * Carries a Label, null by default, and an Epsilon starting at 1e-12.
 */
namespace App.Contracts3
{
    public class PrecisionOptions : IRecord
    {
        public virtual string Label { get; set; }
        public virtual double Epsilon { get; set; } = 1e-12;
    }
}
