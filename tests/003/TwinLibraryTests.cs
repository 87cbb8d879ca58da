using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Configuration2;
using ClosedXML.Excel;
using Xunit;

namespace Tests.Part003
{
    /// <summary>Part 003's config files, Excel bridge, API catalogue and recent-error window, through the twins that parts 001 and 005 build.</summary>
    public class Part003TwinLibraryTests
    {
        public class Clearance : App.Contracts3.Command
        {
            public double Gap { get; set; }
        }

        /// <summary>Config files (003 Deployment/ConfigFiles.cs, built as 001 App/Configuration2): a configuration is written only when asked, read back by its type, and registered.</summary>
        [Fact]
        public void ConfigurationIsSavedAndLoadedBackByItsType()
        {
            string path = Path.Combine(Path.GetTempPath(), "Part003Clearance.json");
            File.Delete(path);
            Assert.False(ConfigLoader.SaveConfig(new Clearance { Gap = 0.05 }, false, path));
            Assert.False(File.Exists(path));
            Assert.True(ConfigLoader.SaveConfig(new Clearance { Gap = 0.25 }, true, path));

            ConfigLoader.LoadConfigFile(path);
            var loaded = Assert.IsType<Clearance>(typeof(Clearance).GetOrCreateConfig());
            Assert.Equal(0.25, loaded.Gap);
            Assert.Contains(loaded, ConfigExtensions.GetAllConfigs());
            File.Delete(path);
        }

        /// <summary>Excel bridge (003 ExcelCellBridge, built as 005 Categories/ExcelConverter): the sheets of a workbook stream are listed, filtered by name without regard to case.</summary>
        [Fact]
        public void WorkbookSheetsAreListedByName()
        {
            var stream = new MemoryStream();
            using (var workbook = new XLWorkbook())
            {
                workbook.AddWorksheet("Ducts");
                workbook.AddWorksheet("Pipes");
                workbook.AddWorksheet("Duct fittings");
                workbook.SaveAs(stream);
            }
            stream.Position = 0;

            var sheets = new Categories.ExcelConverter(stream).ReadRecords(new Models.SheetListRequest { NameFilter = "DUCT" });

            Assert.Equal(new[] { "Ducts", "Duct fittings" }, sheets.Cast<Models.WorksheetData>().Select(s => s.SheetName));
        }

        /// <summary>API catalogue (003 FileRecords/ApiScanner.DiffMembers, built as 001 ObjectDiffing.DiffExtensions.DiffLists): the steps from the new member list back to the old one: an added member, a changed type, a move, a removed member.</summary>
        [Fact]
        public void MemberListDifferencesBecomeSteps()
        {
            App.Queries.ColumnSpec Column(string name, Type type) => new App.Queries.ColumnSpec { Description = name, TargetType = type };
            var old = new List<App.Queries.ColumnSpec> { Column("A", typeof(int)), Column("B", typeof(string)), Column("C", typeof(double)) };
            var now = new List<App.Queries.ColumnSpec> { Column("B", typeof(string)), Column("A", typeof(long)), Column("D", typeof(bool)) };

            var steps = ObjectDiffing.DiffExtensions.DiffLists(old, now, false);

            Assert.Equal(new[] { "HeaderRow D", "RangeSpec A", "CellRef A", "ColumnRef C" }, steps.Select(s => s.GetType().Name + " " + ((dynamic)s).Description));
            Assert.Equal(0, ((App.Queries.CellRef)steps[2]).Position);
            Assert.Equal(2, ((App.Queries.ColumnRef)steps[3]).Index);
        }

        /// <summary>Recent-error window (003 App/Dependencies/ErrorReporter, built as 001 App/Autocomplete/TraceReport): when a timed check ends, the warnings recorded since it began are shown in one window, which a cancel closes.</summary>
        [Fact]
        public void WarningsOfATimedCheckAreShownInOneWindow()
        {
            App.Autocomplete.TraceReport.BeginTiming("Part003Check");
            Diagnostics.Logger.LogRecord(new Annotations.ExportSettings { Caption = "Wall 12", Footer = "Level 2", Title = "no room", Code = "W1" });
            Diagnostics.Logger.LogRecord(new Annotations.ExportSettings { Caption = "Wall 12", Footer = "Level 2", Title = "no room", Code = "W1" });
            App.Autocomplete.TraceReport.EndTiming("Part003Check", "check", "model.rvt");

            var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Controls.Count == 1 && f.Controls[0] is System.Windows.Forms.FlowLayoutPanel);
            var rows = form.Controls[0].Controls.OfType<System.Windows.Forms.TableLayoutPanel>().ToList();
            Assert.Single(rows);
            Assert.Contains(rows[0].Controls.Cast<System.Windows.Forms.Control>(), c => c.Text == "Wall 12");

            App.Autocomplete.TraceReport.CancelTiming("Part003Check");
            Assert.DoesNotContain(form, System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>());
        }
    }
}
