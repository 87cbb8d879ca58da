/*
 * Shows the records logged since a named check began, in a WinForms window. MarkReported stores
 * the current tick count under the checker name. ShowRecentErrors, called later, selects the
 * registered entries created at or after that mark, groups identical ones and shows up to 30
 * groups as tables; when there are more, it writes the full grouped list to a file. One static
 * form is shared, and each new report or ClearReport closes the previous one. ClearReport also
 * forgets the mark, which ShowRecentErrors leaves in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using Annotations;
using ApiCatalog;
using BsonTypeResolution;
using Contouring.Text;

namespace App.Dependencies
{
    public static class ErrorReporter
    {
        public static void MarkReported(string checkerName)
        {
            if (string.IsNullOrEmpty(checkerName)) return;
            // Overwrites any earlier mark, so only the latest start for a checker counts.
            revitCheckTimes[checkerName] = DateTime.Now.Ticks;
            LookupIndex.StopApplyStyle(true);
        }

        public static void ShowRecentErrors(string checkerName, string appPath, string sftwCommand)
        {
            // These two calls run even when no mark exists for the checker.
            LookupIndex.StopApplyStyle(false);
            LookupIndex.StyleMan(appPath, sftwCommand, checkerName);

            // Without a prior MarkReported for this name, nothing is shown.
            if (string.IsNullOrEmpty(checkerName) || !revitCheckTimes.ContainsKey(checkerName)) return;
            var lastTime = revitCheckTimes[checkerName];
            // Compares local creation ticks with DateTime.Now ticks, so both sides are local time;
            // an entry created in the same tick as the mark is included.
            var lgs2D = BundleLoader.ListRegisteredEntries().Where(c => c.CreatedLocal.Ticks >= lastTime).ToList();

            // The logger is cleared whether or not any entries were found.
            Diagnostics2.Logger.Clear();

            // Only a non-empty list reaches ShowLogForm, which relies on First() for its header.
            if (lgs2D.Count > 0)
            {
                if (logForm != null)
                {
                    logForm.Close();
                    logForm.Dispose();
                    logForm = null;
                }
                ShowLogForm(lgs2D);
            }
        }

        public static void ClearReport(string checkerName)
        {
            if (logForm != null)
            {
                logForm.Close();
                logForm.Dispose();
                logForm = null;
            }

            if (!string.IsNullOrEmpty(checkerName) && revitCheckTimes.ContainsKey(checkerName))
                revitCheckTimes.Remove(checkerName);

            LookupIndex.StopApplyStyle(false);
        }

        /// <summary>
        /// Maps a checker name to DateTime.Now.Ticks from its last MarkReported.
        /// </summary>
        private static Dictionary<string, long> revitCheckTimes = new Dictionary<string, long>();

        /// <summary>
        /// The one open report window, or null; it is closed and disposed before being replaced.
        /// </summary>
        private static Form logForm = null;

        private static void ShowLogForm(object r2DXs)
        {
            // Anything other than a List<Record> is ignored silently.
            var r2Dq = r2DXs as List<Record>;
            if (r2Dq == null) return;
            logForm = new Form()
            {
                Text = StringTable.GetString376(),
                AutoSize = true,
                BackColor = System.Drawing.Color.White,
                MaximumSize = new System.Drawing.Size(1200, 900),
                AutoScroll = true,
                Icon = Resources2.Icons.AppIcon
            };
            var mainPanel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            logForm.Controls.Add(mainPanel);
            // The header is built from the first record's Summary2 and Footer only.
            string listHeader = StringTable.GetString377() + r2Dq.First().Summary2 + StringTable.GetString378() + r2Dq.First().Footer + StringTable.GetString96();
            listHeader += StringTable.GetString379();
            int maGeLoG = 30;
            // Records count as duplicates when Summary2, Footer, Heading and Subtitle match, with
            // Summary taking the place of a null Subtitle.
            var r2DQroups = r2Dq.GroupBy(c => new { c.Summary2, c.Footer, c.Heading, Subtitle = c.Subtitle ?? c.Summary });
            // Example: 45 distinct groups exceed the cap of 30, so all 45 are saved to a
            // timestamped file and the header names the cap and that path; with 30 or fewer, the
            // other header text is added instead.
            if (r2DQroups.Count() > maGeLoG)
            {
                var toSaveF = StringTable.GetString380() + DateTime.Now.ToString(StringTable.GetString381()) + StringTable.GetString40();
                listHeader += string.Format(StringTable.GetString382(), maGeLoG, toSaveF);
                SaveLogging(toSaveF, r2DQroups);
            }
            else
                listHeader += StringTable.GetString383();
            mainPanel.Controls.Add(new System.Windows.Forms.Label() { Text = listHeader, AutoSize = true, BackColor = System.Drawing.Color.White, Margin = new Padding(5, 20, 5, 5) });

            // Largest groups come first, so the cap drops the rarest ones.
            foreach (var rGroup in r2DQroups.OrderByDescending(t => t.Count()).Take(maGeLoG))
                mainPanel.Controls.Add(GetLogTablePanel(rGroup.First(), rGroup.Count()));

            // Show is modeless, so the method returns while the window stays open.
            logForm.Show();
            logForm.Focus();
            logForm.BringToFront();
        }

        private static TableLayoutPanel GetLogTablePanel(Record r2D, int erNum)
        {
            var result = new TableLayoutPanel()
            {
                ColumnCount = 3,
                RowCount = 3,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                CellBorderStyle = TableLayoutPanelCellBorderStyle.Single,
                Margin = new Padding(5, 20, 5, 20)
            };

            string lRsid = r2D.Subtitle;
            // A Subtitle equal to Heading gets a fixed suffix; SaveLogging applies the same rule.
            if (lRsid != null && lRsid == r2D.Heading) lRsid += StringTable.GetString384();
            // Only repeated records get a count label; a single record gets an empty label so its
            // cell is still filled.
            var repNumLb = erNum > 1 ? new System.Windows.Forms.Label() { Text = string.Format(StringTable.GetString385(), erNum), AutoSize = true } : new System.Windows.Forms.Label();

            // The nine controls fill the 3x3 grid row by row: the count and three captions, then
            // Summary2, Heading and a caption, then Footer and the subtitle-or-summary text.
            result.Controls.AddRange(new Control[] { repNumLb, GetDLabel(StringTable.GetString386()), GetDLabel(StringTable.GetString387()), GetDLabel(StringTable.GetString388()),
                GetDLabel(r2D.Summary2), GetDLabel(r2D.Heading), GetDLabel(StringTable.GetString389()),
                GetDLabel(r2D.Footer), GetDLabel(lRsid ?? r2D.Summary) });

            // Index 8 is the subtitle-or-summary label and index 5 the Heading label; when Summary
            // takes the Subtitle's place, its width is capped at the Heading label's width (height
            // 0 means no limit) so long text wraps.
            if (r2D.Subtitle == null)
                result.Controls[8].MaximumSize = new System.Drawing.Size(result.Controls[5].Width, 0);

            return result;
        }

        private static Label GetDLabel(string labelText)
        {
            // Regex.Match returns a non-null Match, so the Captures count decides: on a match the
            // label becomes a LinkLabel whose link covers only the matched span, and clicking
            // passes the matched text to Process.Start.
            var pattern = System.Text.RegularExpressions.Regex.Match(labelText, StringTable.GetString390());
            if (pattern != null && pattern.Captures.Count > 0)
            {
                LinkLabel linkLabel = new System.Windows.Forms.LinkLabel() { Text = labelText, AutoSize = true, LinkArea = new LinkArea(pattern.Index, pattern.Length) };
                linkLabel.LinkClicked += (s, e) => System.Diagnostics.Process.Start(pattern.Captures[0].Value);
                return linkLabel;
            }
            else
                return new System.Windows.Forms.Label { Text = labelText, AutoSize = true };
        }

        private static void SaveLogging(string path, IEnumerable<IGrouping<object, Record>> rGroups)
        {
            try
            {
                // Creates the target folder first if it is missing.
                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));
                var verbLogging = new List<string>();

                // Each group becomes eight lines: four fields, the count, and fixed separator
                // lines, with the largest groups first.
                foreach (var rGroup in rGroups.OrderByDescending(t => t.Count()))
                {
                    Record err = rGroup.First();
                    int errorNum = rGroup.Count();
                    string ids = err.Subtitle;
                    if (ids != null && ids == err.Heading) ids += StringTable.GetString384();
                    verbLogging.Add(StringTable.GetString391() + err.Summary2);
                    verbLogging.Add(StringTable.GetString392() + err.Heading);
                    verbLogging.Add(StringTable.GetString393() + err.Footer);
                    verbLogging.Add(StringTable.GetString394() + (ids ?? err.Summary));
                    verbLogging.Add(string.Format(StringTable.GetString395(), errorNum));
                    verbLogging.Add(StringTable.GetString1());
                    verbLogging.Add(StringTable.GetString396());
                    verbLogging.Add(StringTable.GetString1());
                }

                // The write is queued on a task, so this method returns before the file is
                // written.
                Task.Factory.StartNew(() => File.WriteAllLines(path, verbLogging));
            }
            catch (Exception ex)
            {
                Diagnostics.Logger.LogError(ex, StringTable.GetString397());
            }
        }
    }
}
