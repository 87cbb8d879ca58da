namespace GeometryModel
{
    public partial class DirectionInfo
    {
        /// <summary>The model's up direction (Z).</summary>
        public static DirectionInfo Up => new DirectionInfo(0, 0, 1);
    }
}
