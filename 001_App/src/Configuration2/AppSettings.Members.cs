// Settings groups that the Routing code reads from AppSettings, with the members it reads. Each
// value starts at 1 (one layer/step, unit scale).
namespace Configuration2
{
    public partial class AppSettings
    {
        public virtual RouteLimits Limits { get; set; } = new RouteLimits();
        public virtual RouteLayout Layout { get; set; } = new RouteLayout();
        public virtual RouteDisplay Display { get; set; } = new RouteDisplay();
        public virtual RouteSteps Settings { get; set; } = new RouteSteps();
    }

    public partial class RouteLimits : App.Contracts3.IRecord
    {
        public virtual int MaxCount { get; set; } = 1;
        public virtual int LayerCount { get; set; } = 1;
        public virtual int StepDivisor { get; set; } = 1;
        public virtual int StepCount { get; set; } = 1;
        public virtual int MaxSteps { get; set; } = 1;
        public virtual int MaxSegmentCount { get; set; } = 1;
        public virtual int MaxSegmentsReturned { get; set; } = 1;
    }

    public class RouteLayout : App.Contracts3.IRecord
    {
        public virtual int LayerCount { get; set; } = 1;
        public virtual int SectionCount { get; set; } = 1;
    }

    public class RouteDisplay : App.Contracts3.IRecord
    {
        public virtual double Scale { get; set; } = 1;
    }

    public class RouteSteps : App.Contracts3.IRecord
    {
        public virtual double UnitLength { get; set; } = 1;
        public virtual double MaxSteps { get; set; } = 1;
    }
}
