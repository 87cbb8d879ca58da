namespace Portfolio
{
    /// <summary>Marker of a record that holds a value (positions and baskets).</summary>
    public interface IValueHolder { }

    /// <summary>Marker of a record that is stored.</summary>
    public interface IPersistable { }

    /// <summary>Marker of a record that can be copied.</summary>
    public interface ICopyable { }

    /// <summary>A position's share of a set: the ratio taken and the amount it gives.</summary>
    public class PositionEntry : ModelBase, IIdentified
    {
        public virtual Position Position { get; set; }
        public virtual double Ratio { get; set; }
        public virtual double Amount { get; set; }
    }
}
