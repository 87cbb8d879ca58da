namespace App.Bounds
{
    public interface IBoundsLimit : IDisplayable, Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// This property carries the key attribute, unlike the exposed attribute used elsewhere.
        /// </summary>
        [x5103e3473ab4d3a4.KeyAttribute]
        double Limit
        {
            get;
            set;
        }
    }
}
