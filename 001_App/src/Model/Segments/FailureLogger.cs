using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.Collections.Generic;
using System.Windows;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Transaction = Autodesk.Revit.DB.Transaction;
using System.Diagnostics;
using App.Extensions;
using Resources;

namespace Model.Segments
{
    /// <summary>
    /// Handler for revit failure and error messages
    /// </summary>
    public class FailureLogger
    {
        private static string SeparatorPrefix = StringTable.Text067();
        private static string MessagePrefix = StringTable.Text068();
        private static string ElementPrefix = StringTable.Text069();

        public string LogFilePath;
        /// <summary>
        /// Counts only the DeleteElements resolutions applied under ForceResolve. It is never reset
        /// after construction, so it keeps adding up across every failure event this instance
        /// handles.
        /// </summary>
        public int ResolutionCount = 0;
        public int MaxWarnings;
        public bool DeleteWarnings;
        public bool ResolveErrors;
        public bool ForceResolve;
        public bool LogHasEntries;

        /// <summary>
        /// Each instance writes a new log file in the temp folder, named from the current time.
        /// WriteAllText overwrites any file with the same name, so two instances created at the
        /// same formatted time share one file.
        /// </summary>
        public FailureLogger(bool deleteWarnings, bool resolveFailures, int maxResolveAttempts, bool forceResolveFailures)
        {
            DeleteWarnings       = deleteWarnings;
            ResolveErrors        = resolveFailures;
            MaxWarnings          = maxResolveAttempts;
            ForceResolve         = forceResolveFailures;
            ResolutionCount      = 0;

            var dateNow = DateTime.Now.ToString(StringTable.Text048());
            // log file
            LogFilePath = Path.Combine(Path.GetTempPath(), StringTable.Text049() + dateNow + StringTable.Text005());

            // save logfile header in tmp log file
            File.WriteAllText(LogFilePath, LicenseHelper.GetLogHeader() + StringTable.Text050());

            // The header is written directly rather than through WriteLog, so it does not count as
            // an entry. OpenLog stays idle until something is logged.
            LogHasEntries = false;
        }

        /// <summary>
        /// Every path sets a processing result. If any message in the batch was deleted or
        /// resolved, the whole batch commits. A batch of kept warnings only continues. Otherwise
        /// the user sees a dialog and the transaction rolls back.
        /// </summary>
        public void OnFailuresProcessing(object sender, FailuresProcessingEventArgs args)
        {
            // Inside event handles, all information that needs to be accessed
            // must be obtained from the handler's arguments object; in this case a FailuresAccessor
            FailuresAccessor fa = args.GetFailuresAccessor();

            IList<FailureMessageAccessor> fmas = fa.GetFailureMessages();
            // An empty batch continues with nothing logged.
            if (fmas.Count == 0)
            {
                // no failures reported, the document commit can continue
                args.SetProcessingResult(FailureProcessingResult.Continue);
                return;
            }
            else
            {
                // enable logging
                LogHasEntries = true;
            }

            bool hasBeenResolved = false;
            bool onlyWarnings = true;

            // inspect failures reported with document
            foreach (FailureMessageAccessor fma in fmas)
            {
                // line break in log file
                WriteLog(StringTable.Text010(), SeparatorPrefix);

                // log all failures into log file
                FailureSeverity fseverity = fma.GetSeverity();
                if (fseverity != FailureSeverity.Warning) onlyWarnings = false;

                // Revit warning, severity 1
                if (fseverity == FailureSeverity.Warning)
                {
                    // Newlines are replaced so that each description stays on one log line.
                    WriteLog(StringTable.Text051() + fma.GetDescriptionText().Replace(Environment.NewLine, StringTable.Text052()), MessagePrefix);
                    WriteLog(StringTable.Text053(), MessagePrefix);
                    foreach (ElementId failingid_ in fma.GetFailingElementIds())
                    {
                        WriteLog(failingid_.ToString(), ElementPrefix);
                    }

                    // delete warning (error) messages
                    if (DeleteWarnings)
                    {
                        // A deleted warning counts as resolved, which leads the batch to commit.
                        fa.DeleteWarning(fma);
                        WriteLog(StringTable.Text054(), MessagePrefix);
                        hasBeenResolved = true;
                    }
                }

                // Revit error, severity 2
                else if (fseverity == FailureSeverity.Error)
                {
                    WriteLog(StringTable.Text055() + fma.GetDescriptionText().Replace(Environment.NewLine, StringTable.Text052()), MessagePrefix);

                    // The limit is checked before this message is resolved. With MaxWarnings 2,
                    // three forced deletions pass and the next error rolls back. The early return
                    // skips the remaining messages and the dialog.
                    if (ResolutionCount > MaxWarnings)
                    {
                        WriteLog(StringTable.Text056(), MessagePrefix);
                        // level 3 fail, rolls back doc transaction
                        args.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
                        // return the fa result to revit ui
                        return;
                    }

                    WriteLog(StringTable.Text053(), MessagePrefix);
                    foreach (ElementId failingid_ in fma.GetFailingElementIds())
                    {
                        WriteLog(failingid_.ToString(), ElementPrefix);
                    }

                    // attempt to resolve failure
                    if (ResolveErrors)
                    {
                        // if availables
                        if (fma.HasResolutions())
                        {
                            WriteLog(StringTable.Text057() + fma.GetDefaultResolutionCaption(), MessagePrefix);
                            // deleting elements is only applied when forced
                            if (fma.GetCurrentResolutionType() == FailureResolutionType.DeleteElements)
                            {
                                if (ForceResolve)
                                {
                                    fa.ResolveFailure(fma);
                                    ResolutionCount += 1;
                                    hasBeenResolved = true;
                                }
                            }
                            // not critical, apply resolution associated with fma
                            else
                            {
                                fa.ResolveFailure(fma);
                                hasBeenResolved = true;
                            }

                            // track the message response to failure events
                            if (hasBeenResolved) WriteLog(StringTable.Text058(), MessagePrefix);
                        }
                        else
                        {
                            WriteLog(StringTable.Text059(), MessagePrefix);
                            // Resolution is still attempted without listed resolutions. If it
                            // throws, the message stays unresolved and nothing more is logged for
                            // it.
                            try
                            {
                                fa.ResolveFailure(fma);
                                WriteLog(StringTable.Text060(), MessagePrefix);
                                hasBeenResolved = true;
                            }
                            catch (Exception) { }
                        }
                    }
                }

                // document corruption, severity 3
                else if (fseverity == FailureSeverity.DocumentCorruption)
                {
                    // A null prefix makes WriteLog put the log header in front instead of an
                    // indent. Corruption never counts as resolved.
                    WriteLog(StringTable.Text061(), null);

                    // this is likely associated with fatal transactions
                    WriteLog(StringTable.Text062() + fa.GetTransactionName(), null);
                }
            }

            if (hasBeenResolved)
            {
                args.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
            }
            else if (onlyWarnings)
            {
                args.SetProcessingResult(FailureProcessingResult.Continue);
            }
            else
            {
                // ProceedWithRollBack is equivalent to the user choosing Cancel in the dialogs
                // show cancel command message
                string messageString = StringTable.Text063();
                MessageBox.Show(messageString, StringTable.Text064(), MessageBoxButton.OK, MessageBoxImage.Exclamation);

                args.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
            }
        }

        /// <summary>
        /// Each call opens, appends to and closes the file. Passing log false writes the text
        /// without marking the log as having entries.
        /// </summary>
        public void WriteLog(string msg, string pfx = null, bool log = true)
        {
            // level of indentation
            if (pfx == null)
            {
                File.AppendAllText(LogFilePath, StringTable.Text065() + LicenseHelper.GetLogHeader() + msg);
            }
            else
            {
                File.AppendAllText(LogFilePath, StringTable.Text065() + pfx + msg);
            }

            if ((log)) LogHasEntries = true;
        }

        public void OpenLog()
        {
            // Any failure to start the viewer is ignored.
            if ((LogHasEntries))
            {
                // open created log file
                try
                {
                    Process.Start(StringTable.Text066(), LogFilePath);
                }
                catch (Exception) { }
            }
        }
    }
}
