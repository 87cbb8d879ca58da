namespace App.Simulation
{
    /// <summary>Base of the simulation shapes: the id, index and weight they are built with.</summary>
    public class ShapeBase2 : ModelBase
    {
        public ShapeBase2(System.IComparable id, System.IComparable index, double weight)
        {
            Key = id;
            Index = index;
            Weight = weight;
        }

        public virtual System.IComparable Key { get; }
        public virtual System.IComparable Index { get; }
        public virtual double Weight { get; }
    }

    public enum FillMode
    {
        Default
    }

    public enum AxisMode
    {
        Default
    }
}
