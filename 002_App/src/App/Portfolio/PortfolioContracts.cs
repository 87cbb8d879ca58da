namespace App.Portfolio
{
    /// <summary>Marker of a record that can be displayed.</summary>
    public interface IDisplayable { }

    /// <summary>Marker of a record that tells of its changes.</summary>
    public interface INotifyChanged { }

    /// <summary>A position's share of a basket: the proportion taken and the weight it gives.</summary>
    public class BasketItem : DataEntityBase, IIdentified
    {
        public virtual Position Position { get; set; }
        public virtual double Proportion { get; set; }
        public virtual double Weight { get; set; }
    }
}
