namespace App.Geometry
{
    public interface IBoundsSettings : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// This property carries the exposed attribute, which the other bounds here do not.
        /// </summary>
        [x5103e3473ab4d3a4.ExposedAttribute]
        double MinX
        {
            get;
            set;
        }
        App.Models.IBeam Origin
        {
            get;
            set;
        }
        double MaxX
        {
            get;
            set;
        }
        double MaxY
        {
            get;
            set;
        }
    }
}
