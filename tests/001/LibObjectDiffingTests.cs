using System;
using System.Collections.Generic;
using App.Queries;
using ObjectDiffing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibObjectDiffingTests
    {
        static ColumnSpec Column(string name, Type type) => new ColumnSpec { Description = name, TargetType = type };

        [Fact]
        public void ColumnListDiffPairsByNameThenByUniqueTypeAndListsTheSteps()
        {
            var oldColumns = new List<ColumnSpec> { Column("A", typeof(int)), Column("B", typeof(string)), Column("X", typeof(bool)) };
            var newColumns = new List<ColumnSpec> { Column("B", typeof(string)), Column("A", typeof(double)), Column("Y", typeof(bool)), Column("Z", typeof(string)) };

            var steps = oldColumns.DiffLists(newColumns);

            Assert.Equal(4, steps.Count);
            // Z has no partner; A changed its type and moves back to the front; X pairs with Y, the
            // only other bool, and is renamed.
            Assert.Equal("Z", Assert.IsType<HeaderRow>(steps[0]).Description);
            Assert.Equal(typeof(double), Assert.IsType<RangeSpec>(steps[1]).End.TargetType);
            var move = Assert.IsType<CellRef>(steps[2]);
            Assert.Equal(0, move.Position);
            Assert.Equal("A", move.Description);
            Assert.Equal("X", Assert.IsType<RangeSpec>(steps[3]).Start.Description);
        }
    }
}
