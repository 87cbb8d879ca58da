namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
    }
}
