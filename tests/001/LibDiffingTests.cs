using App.Contracts3;
using Diffing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDiffingTests
    {
        public class Pipe
        {
            public string Name { get; set; }
            public double Length { get; set; }
        }

        [Fact]
        public void DifferencesAreGroupedByMemberAndSmallNumericChangesStayWithinTolerance()
        {
            var original = new Pipe { Name = "a", Length = 1.00 };
            var modified = new Pipe { Name = "b", Length = 1.04 };

            var all = original.GroupDifferences(modified);
            Assert.Equal(2, all.Count);
            Assert.Equal("a", all["Name"].Item1);
            Assert.Equal(1.04, all["Length"].Item2);

            // A maximum difference of 0.05 lets the length change pass; the name still differs.
            var tolerant = original.GroupDifferences(modified, new DefaultQuery { Weight = 0.05 });
            Assert.Single(tolerant);
            Assert.True(tolerant.ContainsKey("Name"));
            Assert.False(original.IsDeepEqual(modified));
            Assert.True(original.IsDeepEqual(new Pipe { Name = "a", Length = 1.00 }));
        }

        [Fact]
        public void ADeletedRowAgainstALiveOneIsOneStateDifference()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("Size", typeof(int));
            var live = table.Rows.Add(1);
            var deleted = table.Rows.Add(1);
            table.AcceptChanges();
            deleted.Delete();

            var config = new KellermanSoftware.CompareNetObjects.ComparisonConfig();
            var parms = new KellermanSoftware.CompareNetObjects.CompareParms { Config = config, Result = new KellermanSoftware.CompareNetObjects.ComparisonResult(config), Object1 = live, Object2 = deleted };
            new DataRowComparer(KellermanSoftware.CompareNetObjects.RootComparerFactory.GetRootComparer()).CompareType(parms);

            var difference = Assert.Single(parms.Result.Differences);
            Assert.Equal("Unchanged", difference.Object1Value);
            Assert.Equal("Deleted", difference.Object2Value);
        }

        [Fact]
        public void RecordsTheConfiguredComparerCallsEqualHashAlike()
        {
            var comparer = new Comparers.ConfigurableEqualityComparer<ExportOptions>(new DefaultQuery { IncludedTags = new System.Collections.Generic.List<string> { "Alias" } }, false, true);
            var active = new ExportOptions { Alias = "level 1" };
            var inactive = new ExportOptions { Alias = "level 1", IsActive = false };

            Assert.True(comparer.Equals(active, inactive));
            Assert.Equal(comparer.GetHashCode(active), comparer.GetHashCode(inactive));
        }

        [Fact]
        public void PlainValuesWithTheSameHashAreNotEqualUnderTheConfiguredComparer()
        {
            var comparer = new Comparers.ConfigurableEqualityComparer<object>(new DefaultQuery());

            // 1 and 2^32 hash alike as longs, since the high and low halves are combined.
            Assert.Equal(1L.GetHashCode(), 4294967296L.GetHashCode());
            Assert.False(comparer.Equals(1L, 4294967296L));
            Assert.True(comparer.Equals(1L, 1L));
        }

        [Fact]
        public void TwoDeletedRowsGiveNoDifference()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add(1);
            table.AcceptChanges();
            table.Rows[0].Delete();
            var copy = table.Copy();

            var config = new KellermanSoftware.CompareNetObjects.ComparisonConfig();
            var parms = new KellermanSoftware.CompareNetObjects.CompareParms { Config = config, Result = new KellermanSoftware.CompareNetObjects.ComparisonResult(config), Object1 = table.Rows[0], Object2 = copy.Rows[0] };
            new DataRowComparer(KellermanSoftware.CompareNetObjects.RootComparerFactory.GetRootComparer()).CompareType(parms);

            Assert.Empty(parms.Result.Differences);
        }
    }
}
