using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using FireProtection.Placement;
using Xunit;

namespace Tests.Part005
{
    /// <summary>
    /// Spaces from linked rooms (ElementQueries.RoomMatching.cs). The commands' records hold WPF colours
    /// and their settings reader a WPF style, which do not load under Mono, so the steps are followed
    /// through the code; the phase mapping of a linked room is called as the room collection calls it.
    /// </summary>
    public class Part005SpacePlacementTests
    {
        /// <summary>
        /// A linked room whose phase no host phase maps to takes the host phase mapped to the latest
        /// earlier phase of its own document.
        /// </summary>
        [Fact]
        public void UnmappedRoomPhaseTakesTheNearestEarlierMappedPhase()
        {
            var link = new Document("rooms");
            var existing = link.AddElement(new Phase(link) { Name = "Existing" });
            var newConstruction = link.AddElement(new Phase(link) { Name = "New" });
            var room = link.AddElement(new Room(link));
            room.AddParameter("Phase", StorageType.ElementId, newConstruction.Id, BuiltInParameter.ROOM_PHASE);
            var hostPhase = new ElementId(7L);
            var phaseMap = new Dictionary<ElementId, ElementId> { { hostPhase, existing.Id } };

            var ids = (List<ElementId>)typeof(ElementQueries).GetMethod("GetPhaseLinkIds", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { phaseMap, room });

            Assert.Equal(new[] { hostPhase }, ids);
        }

        /// <summary>
        /// The plan lookup of a phase and level (ElementQueries.ViewPlans.cs) passes over a plan template,
        /// which has no level, and keeps the plan that has one.
        /// </summary>
        [Fact]
        public void PlanLookupSkipsPlansWithoutALevel()
        {
            var doc = new Document("host");
            var phase = doc.AddElement(new Phase(doc) { Name = "New" });
            var level = doc.AddElement(new Level(doc) { Name = "L1" });
            var template = doc.AddElement(new ViewPlan(doc) { Name = "Template", IsTemplate = true });
            template.AddParameter("Phase", StorageType.ElementId, phase.Id, BuiltInParameter.VIEW_PHASE);
            var plan = doc.AddElement(new ViewPlan(doc) { Name = "L1", GenLevel = level });
            plan.AddParameter("Phase", StorageType.ElementId, phase.Id, BuiltInParameter.VIEW_PHASE);
            doc.ActiveView = plan;

            var args = new object[] { doc, null };
            var plans = (Dictionary<string, ViewPlan>)typeof(ElementQueries).GetMethod("CreateMissingViewPlans", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, args);

            Assert.Same(plan, Assert.Single(plans.Values));
            Assert.Empty((List<ElementId>)args[1]);
        }
    }
}
