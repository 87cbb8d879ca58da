using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A pipe into its own record and its segment back into a host segment (ElementExtensions.Pipes GetOrCreatePipeModel, CreatePipeSegment) on stand-in documents.</summary>
    public class Part001HostPipeModelTests
    {
        [Fact]
        public void A_pipes_record_carries_its_round_section_and_its_segment_which_comes_back_as_the_same_segment_in_another_document()
        {
            var document = new Document();
            var copper = document.AddElement(new Material(document) { Name = "Copper" });
            var schedule = PipeScheduleType.Create(document, "Type K");
            var segment = PipeSegment.Create(document, copper.Id, schedule.Id, new List<MEPSize> { new MEPSize(0.1, 0.09, 0.11, true, true), new MEPSize(0.2, 0.18, 0.22, true, true) });
            segment.Name = "Copper - K";
            var pipe = document.AddElement(new Pipe(document) { Name = "Pipe 1", Diameter = 0.1, SegmentId = segment.Id });
            var cache = new Dictionary<string, List<IEntity>>();

            var model = pipe.GetOrCreatePipeModel(null, cache);

            Assert.Equal("Pipe 1", model.Description);
            Assert.IsType<App.Curves.TwoValueSet>(model.Frame.Xaxis);
            Assert.Same(model, pipe.GetOrCreatePipeModel(null, cache));
            var options = Assert.IsType<Model.Offsets.OffsetOptions>(Assert.Single(model.Start.Links));
            Assert.Equal("Copper - K", options.Description);

            var other = new Document();
            other.AddElement(new Material(other) { Name = "Copper" });
            var copy = options.CreatePipeSegment(other);

            Assert.NotNull(copy);
            Assert.Equal("Copper - K", copy.Name);
            Assert.Equal("Type K", other.GetElement(copy.ScheduleTypeId).Name);
            Assert.Equal(segment.Sizes.Select(s => System.Math.Round(s.InnerDiameter, 9)), copy.Sizes.Select(s => System.Math.Round(s.InnerDiameter, 9)));
        }
    }
}
