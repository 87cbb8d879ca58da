// Route setting ApplyLateralLimit (Routing/GeometryExtensions.10) reads and no file held (issue 5
// job 3, round 22; guess).
namespace Configuration2
{
    public partial class RenderOptions
    {
        // The lateral spread a column's last two tags may open between them, as the angle
        // atan(Spread / their distance); 0 leaves the columns as laid out.
        public virtual double Spread { get; set; } = 0;
    }
}
