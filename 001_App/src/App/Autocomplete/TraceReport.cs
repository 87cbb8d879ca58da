/*
 * Times an operation identified by a key and, when it ends, shows a window listing the export
 * settings created since it started. BeginTiming stores the start ticks in startTicks and turns
 * off session-log persistence, and EndTiming or CancelTiming turns it back on. EndTiming selects
 * the export settings created at or after the stored start, groups identical ones, and passes them
 * to ShowReport. ShowReport builds one grid per group with makeErrorRow and makeLbl, and calls
 * saveLogs when there are too many groups to show. Only one report window is kept in reportForm,
 * and it is closed and disposed before a new one is opened.
 */
namespace App.Autocomplete
{
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Threading.Tasks;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Annotations;
    using ObjectDiffing;
    using Diagnostics;
    using Properties;
    public static class TraceReport
    {
        /// <summary>
        /// An empty or null key does nothing, so persistence is only suspended for a key that
        /// EndTiming can later match.
        /// </summary>
        public static void BeginTiming(string bsSymLk)
        {
            if (string.IsNullOrEmpty(bsSymLk)) return;
            // Starting the same key again overwrites its start, so the report only covers records
            // from the latest start.
            startTicks[bsSymLk] = DateTime.Now.Ticks;
            Debug.WriteLine(StringTable.GetCachedText439() + DateTime.Now.ToString(StringTable.GetCachedText440()));
            SessionLog.SetSkipPersistence(true);
        }

        public static void EndTiming(string bsSymLk, string sc, string docTitle)
        {
            // Persistence is turned back on and the setting recorded before the key check, so this
            // happens even for a key that was never started.
            SessionLog.SetSkipPersistence(false);
            SessionLog.RecordSetting(sc, docTitle, bsSymLk);

            if (string.IsNullOrEmpty(bsSymLk)
                || !startTicks.ContainsKey(bsSymLk)) return;

            long biStarted = startTicks[bsSymLk];
            // Selects records whose CreatedAt ticks are at or after the start ticks, so a record
            // created in the same tick as BeginTiming is included.
            List<ExportSettings> records = BsonTools.ResourceLoader.GetExportSettings().Where(c => c.CreatedAt.Ticks >= biStarted).ToList();

            Logger.Flush();

            if (records.Count > 0)
            {
                // Any earlier report is closed and disposed before the new one replaces it in
                // reportForm.
                if (reportForm != null)
                {
                    reportForm.Close();
                    reportForm.Dispose();
                    reportForm = null;
                }
                ShowReport(records);
            }
        }

        /// <summary>
        /// Closes any open report, forgets the key's start ticks and turns persistence back on,
        /// without reading any records.
        /// </summary>
        public static void CancelTiming(string bsSymLk)
        {
            if (reportForm != null)
            {
                reportForm.Close();
                reportForm.Dispose();
                reportForm = null;
            }

            if (!string.IsNullOrEmpty(bsSymLk) && startTicks.ContainsKey(bsSymLk)) startTicks.Remove(bsSymLk);
            SessionLog.SetSkipPersistence(false);
        }

        /// <summary>
        /// Takes an object and returns silently unless it is a List of ExportSettings; callers must
        /// pass a non-empty list because First is read for the header text.
        /// </summary>
        private static void ShowReport(object o)
        {
            List<ExportSettings> lst = o as List<ExportSettings>;
            if (lst == null) return;

            reportForm = new System.Windows.Forms.Form() { Text = StringTable.GetCachedText441(), AutoSize = true
                , BackColor = System.Drawing.Color.White
                , MaximumSize = new System.Drawing.Size(1200, 900)
                , AutoScroll = true, Icon = ImageResources.AppIcon };

            System.Windows.Forms.FlowLayoutPanel flp = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true
            };
            reportForm.Controls.Add(flp);

            string s0 = StringTable.GetCachedText442() + lst.First().Caption + StringTable.GetCachedText443() + lst.First().Footer + StringTable.Text166();
            s0 += StringTable.GetCachedText444();
            int iMaxLines = 30;

            // The anonymous key compares all four fields by value, so records with the same
            // Caption, Footer and Title, and the same Subtitle (or Code when Subtitle is null),
            // fall into one group.
            System.Collections.Generic.IEnumerable<IGrouping<dynamic, ExportSettings>> vv = 
                lst
                .GroupBy(c => new
                {
                    sMeth = c.Caption, cPrm = c.Footer, hs = c.Title,
                    ExM = c.Subtitle ?? c.Code
                });

            // With, for example, 40 groups, this branch runs: the header names the limit of 30 and
            // a log file, all 40 groups go to the file, and only the 30 largest are shown below.
            if (vv.Count() > iMaxLines)
            {
                string logFile = StringTable.GetCachedText445() + DateTime.Now.ToString(StringTable.GetCachedText446()) + StringTable.Text005();
                s0 += string.Format(StringTable.GetCachedText447(), iMaxLines, logFile);
                saveLogs(logFile, vv);
            }
            else
                s0 += StringTable.GetCachedText448();

            flp.Controls.Add(new Label() { Text = s0,
                AutoSize = true, BackColor = System.Drawing.Color.White,
                Margin = new System.Windows.Forms.Padding(5,20,5,5)
            });

            // Largest groups first, so when more than iMaxLines groups exist the ones left out are
            // the least frequent.
            foreach (IGrouping<dynamic,ExportSettings> cc in vv.OrderByDescending(c => c.Count()).Take(iMaxLines))
                flp.Controls.Add(makeErrorRow(cc.First(), cc.Count()));

            reportForm.Show();
            reportForm.Focus();
            reportForm.BringToFront();
        }

        /// <summary>
        /// Builds a 3 by 3 grid for one group. AddRange fills it row by row from left to right, so
        /// the nine controls land in the cells given by the inline comments.
        /// </summary>
        private static TableLayoutPanel makeErrorRow(ExportSettings cc, int cnt)
        {
            TableLayoutPanel tlp = new TableLayoutPanel()
            {
                ColumnCount = 3,
                RowCount = 3,
                AutoSize = true,
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
                CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single,
                Margin = new System.Windows.Forms.Padding(5,20,5,20)
            };

            string s5 = cc.Subtitle;
            // When Subtitle equals Title, an extra text is appended so the two cells do not show
            // the same bare value.
            if (s5 != null && s5 == cc.Title) s5 += StringTable.GetCachedText449();

            // A count label appears only for groups of two or more; otherwise an empty label still
            // takes the first cell so the other cells keep their positions.
            Label lbl = cnt > 1 ? new Label() { Text = string.Format(StringTable.GetCachedText450(), cnt), AutoSize = true } : new Label();

            tlp.Controls.AddRange(new Control[] { 
                lbl, //first column, first row always empty
                makeLbl(StringTable.Text125()), //2nd column, first row
                makeLbl(StringTable.GetCachedText451()), //3rd column, first row
                makeLbl(StringTable.GetCachedText452()),  //first col, second row
                makeLbl(cc.Caption), //2nd column, second row
                makeLbl(cc.Title), //3rd column, second row
                makeLbl(StringTable.GetCachedText453()), //first column, third row
                makeLbl(cc.Footer), //second column, third row
                makeLbl(s5 ?? cc.Code) //third column, third row
            });

            // Index 8 is the bottom-right cell, which shows Code here, and index 5 is the Title
            // cell above it; a height of 0 leaves the height unlimited, so only the width is
            // capped.
            if (cc.Subtitle==null)
                tlp.Controls[8].MaximumSize = new System.Drawing.Size(
                    tlp.Controls[5].Width, 0);

            return tlp;
        }

        private static Label makeLbl(string sCapnt)
        {
            // If the pattern matches, only the matched span becomes a link, and clicking it passes
            // the matched text to Process.Start.
            Match mm = Regex.Match(sCapnt, StringTable.GetCachedText454());
            if (mm != null && mm.Captures.Count > 0)
            {
                LinkLabel lnl = new LinkLabel() { Text = sCapnt, AutoSize = true, LinkArea = new LinkArea(mm.Index, mm.Length) };
                lnl.LinkClicked += delegate (object sn, LinkLabelLinkClickedEventArgs lle){
                    Process.Start(mm.Captures[0].Value);
                };
                return lnl;
            }
            else
            {
                return new Label() { Text = sCapnt, AutoSize = true};
            }
        }

        /// <summary>
        /// Writes every group, not just the shown ones, largest first, as eight lines each,
        /// creating the folder first if needed.
        /// </summary>
        private static void saveLogs(string sFile, System.Collections.Generic.IEnumerable<IGrouping<dynamic, ExportSettings>> vv)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(sFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(sFile));

                List<string> lt = new List<string>();
                foreach (IGrouping<dynamic, ExportSettings> cc in vv.OrderByDescending(c => c.Count()))
                {
                    ExportSettings r = cc.First();
                    int ll = cc.Count();
                    string s5 = r.Subtitle;
                    if (s5 != null && s5 == r.Title) s5 += StringTable.GetCachedText449();
                    lt.Add(StringTable.GetCachedText455() + r.Caption);
                    lt.Add(StringTable.GetCachedText456() + r.Title);
                    lt.Add(StringTable.GetCachedText457() + r.Footer);
                    lt.Add(StringTable.GetCachedText458() + (s5 ?? r.Code));
                    lt.Add(string.Format(StringTable.GetCachedText459(), ll));
                    lt.Add(StringTable.Text010());
                    lt.Add(StringTable.GetCachedText460());
                    lt.Add(StringTable.Text010());
                }

                // The file is written on a separate task, so the try only covers folder creation
                // and building the lines.
                Task.Factory.StartNew(() => File.WriteAllLines(sFile, lt));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, StringTable.GetCachedText461());
            }

        }

        /// <summary>
        /// Start ticks per key, set by BeginTiming and read by EndTiming.
        /// </summary>
        private static Dictionary<string, long> startTicks = new Dictionary<string, long>();

        private static System.Windows.Forms.Form reportForm = null;
    }
}
