using System;
using System.IO;
using System.Linq;
using System.Threading;
using CellAddressing;
using FileRecords;
using Xunit;

namespace Tests.Part005
{
    public class Part005TelemetryTests
    {
        /// <summary>
        /// The first tracked event opens this process's usage log, which first purges the
        /// marked logs older than 28 days (ticks before the extension), then gets the record as a
        /// JSON line.
        /// </summary>
        [Fact]
        public void TrackEventPurgesOldLogsAndWritesTheRecord()
        {
            string folder = MenuSearch.GetLogDirectory();
            string marker = "LogFileMarker";
            string old = Path.Combine(folder, $"{marker}_old_{DateTime.UtcNow.AddDays(-29).Ticks}.json");
            string recent = Path.Combine(folder, $"{marker}_recent_{DateTime.UtcNow.AddDays(-27).Ticks}.json");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");
            var before = Directory.GetFiles(folder).ToList();

            TelemetryHub.TrackEvent("model.rvt", "Part005Category", Guid.NewGuid(), "run", null, itemKey: "key-005", firstRvtFileName: "first.rvt");

            string log = null;
            string text = "";
            for (int i = 0; i < 100 && !text.Contains("Part005Category"); i++)
            {
                Thread.Sleep(50);
                log = Directory.GetFiles(folder).Where(f => f.Contains(marker) && !before.Contains(f)).OrderBy(File.GetCreationTimeUtc).LastOrDefault();
                if (log == null) continue;
                using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream)) text = reader.ReadToEnd();
            }

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            Assert.Contains("Part005Category", text);
            Assert.Contains("first.rvt", text);
            File.Delete(recent);
        }
    }

    public class Part005CellAddressingTests
    {
        /// <summary>
        /// 0-based column indexes become Excel column letters; a negative index has none. The
        /// letters are put before the string table's empty text, whose placeholder is its name here.
        /// </summary>
        [Fact]
        public void ColumnIndexesBecomeExcelLetters()
        {
            const string empty = "GetEmptyText";
            Assert.Equal("A" + empty, 0.ToColumnLetters());
            Assert.Equal("Z" + empty, 25.ToColumnLetters());
            Assert.Equal("AA" + empty, 26.ToColumnLetters());
            Assert.Equal("ZZ" + empty, 701.ToColumnLetters());
            Assert.Equal("AAA" + empty, 702.ToColumnLetters());
            Assert.Null((-1).ToColumnLetters());
        }

        /// <summary>
        /// A row set with no values is refused with the mixed-types message and the workbook is
        /// still saved; nothing is returned as written.
        /// </summary>
        [Fact]
        public void EmptyRowSetIsRefusedAndTheWorkbookSaved()
        {
            var read = new MemoryStream();
            using (var workbook = new ClosedXML.Excel.XLWorkbook())
            {
                workbook.AddWorksheet("Ducts");
                workbook.SaveAs(read);
            }
            read.Position = 0;
            var write = new MemoryStream();
            int before = Diagnostics.Cloner.GetRecords().Count;

            var written = new Categories.ExcelConverter(read, write).WriteRecords(new object[] { new Models.RowSet() });

            Assert.Empty(written);
            Assert.Contains(Diagnostics.Cloner.GetRecords().Skip(before), r => r.Code == "CachedString6113");
            Assert.True(write.Length > 0);
        }
    }
}
