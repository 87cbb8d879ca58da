/*
 * Carries a Title, null by default, and a Limit starting at int.MaxValue.
 */
namespace App.Contracts3
{
    public class LimitOptions : IRecord
    {
        public virtual string Title { get; set; }
        public virtual int Limit { get; set; } = int.MaxValue;
    }
}
