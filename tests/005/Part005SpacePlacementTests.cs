using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using FireProtection.Placement;
using Xunit;

namespace Tests.Part005
{
    /// <summary>
    /// Spaces from linked rooms (ElementQueries.3.cs). The commands' records hold WPF colours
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
    }
}
