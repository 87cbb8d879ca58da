/*
 * Writes Revit transaction failures to a log file in the temp folder and decides, for each batch,
 * whether the transaction commits, continues or rolls back. The FailureLogger constructor creates
 * the file. OnFailuresProcessing handles each failures-processing event: it logs every failure
 * through AppendLog, may delete warnings and resolve errors, and sets one processing result for
 * the batch. FailureCount lives on the instance, so it keeps counting across events until the
 * logger is replaced. OpenLogFile shows the file afterwards, but only if something was logged. A
 * user32 import and a console trace helper complete the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

namespace AppCore
{
    /// <summary>
    /// One instance keeps its settings and the running FailureCount for every event it is attached
    /// to, so the limit in MaxResolveAttempts applies across transactions, not per batch.
    /// </summary>
    public class FailureLogger
    {
        public string LogFilePath;

        public int FailureCount;
        public int MaxResolveAttempts;
        public bool DeleteWarnings;
        public bool ResolveEnabled;
        public bool AllowSecondaryResolve;
        public bool LoggedAnything;
        /// <summary>
        /// These prefixes start every entry, detail line and failing-element line written by
        /// OnFailuresProcessing.
        /// </summary>
        private static string EntryPrefix = Contouring.Text.StringTable.GetString58();
        private static string DetailPrefix = Contouring.Text.StringTable.GetString59();
        private static string ElementPrefix = Contouring.Text.StringTable.GetString60();

        public FailureLogger(bool deleteWarnings, bool resolveEnabled, int maxResolveAttempts, bool allowSecondaryResolve)
        {
            DeleteWarnings = deleteWarnings;
            ResolveEnabled = resolveEnabled;
            MaxResolveAttempts = maxResolveAttempts;
            AllowSecondaryResolve = allowSecondaryResolve;
            FailureCount = 0;

            // The file name is a table prefix, the current time in a table format, and a suffix. A
            // second logger that produces the same formatted value reuses that path, and
            // WriteAllText below overwrites the file.
            string today = DateTime.Now.ToString(Contouring.Text.StringTable.GetString38());
            LogFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Contouring.Text.StringTable.GetString39() + today + Contouring.Text.StringTable.GetString40());
            System.IO.File.WriteAllText(LogFilePath, LicenseHelpers.UpdateExtensions.GetLogHeader() + Contouring.Text.StringTable.GetString41());
            // The header written above goes through File.WriteAllText rather than AppendLog, so
            // creating the logger alone does not count as having logged anything.
            LoggedAnything = false;
        }

        public void OnFailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            FailuresAccessor failuresAccessor = e.GetFailuresAccessor();
            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
            // An empty batch is passed on untouched, and LoggedAnything stays as it was.
            if (failures.Count == 0)
            {
                e.SetProcessingResult(FailureProcessingResult.Continue);
                return;
            }

            LoggedAnything = true;

            // Both flags cover the whole batch. One deleted or resolved failure is enough for a
            // commit. A single non-warning, including document corruption, clears onlyWarnings.
            bool success = false;
            bool onlyWarnings = true;
            foreach (FailureMessageAccessor failureMessage in failures)
            {
                AppendLog(Contouring.Text.StringTable.GetString1(), EntryPrefix, true);
                FailureSeverity failureSeverity = failureMessage.GetSeverity();
                if (failureSeverity != FailureSeverity.Warning) onlyWarnings = false;
                if (failureSeverity == FailureSeverity.Warning)
                {
                    AppendLog(Contouring.Text.StringTable.GetString42() + failureMessage.GetDescriptionText().Replace(Environment.NewLine, Contouring.Text.StringTable.GetString43()), DetailPrefix, true);
                    AppendLog(Contouring.Text.StringTable.GetString44(), DetailPrefix, true);

                    foreach (ElementId id in failureMessage.GetFailingElementIds()) {
                       AppendLog(id.ToString(), ElementPrefix, true);
                    }            
                    // Deleting the warning removes it from the batch and counts as success.
                    // continue skips the error branches, which do not apply to a warning anyway.
                    if (DeleteWarnings)
                    {
                        failuresAccessor.DeleteWarning(failureMessage);
                        AppendLog(Contouring.Text.StringTable.GetString45(), DetailPrefix, true);
                        success = true;
                        continue;
                    }
                }
                else if (failureSeverity == FailureSeverity.Error)
                {
                    AppendLog(Contouring.Text.StringTable.GetString46() + failureMessage.GetDescriptionText().Replace(Environment.NewLine, Contouring.Text.StringTable.GetString43()), DetailPrefix, true);

                    // The check is strictly greater-than. With MaxResolveAttempts = 3, rollback
                    // starts only once FailureCount reaches 4, which takes four skip-element
                    // resolutions. The early return drops the remaining failures in the batch and
                    // overrides any earlier success.
                    if (FailureCount > MaxResolveAttempts)
                    {
                        AppendLog(Contouring.Text.StringTable.GetString47(), DetailPrefix, true);
                        
                        e.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
                        return;
                    }

                    AppendLog(Contouring.Text.StringTable.GetString44(), DetailPrefix, true);

                    foreach (ElementId id in failureMessage.GetFailingElementIds()) {
                       AppendLog(id.ToString(), ElementPrefix, true);
                    }

                    if (ResolveEnabled)
                    {
                        if (failureMessage.HasResolutions())
                        {
                            AppendLog(Contouring.Text.StringTable.GetString48() + failureMessage.GetDefaultResolutionCaption(), DetailPrefix, true);
                            
                            // Only a SkipElements resolution needs AllowSecondaryResolve, and only
                            // that kind raises FailureCount. Every other resolution type is
                            // applied without being counted.
                            if (failureMessage.GetCurrentResolutionType() == FailureResolutionType.SkipElements)
                            {
                                if (AllowSecondaryResolve)
                                {
                                    failuresAccessor.ResolveFailure(failureMessage);
                                    FailureCount++;
                                    success = true;
                                }
                            }
                            else
                            {
                                failuresAccessor.ResolveFailure(failureMessage);
                                success = true;
                            }

                            if (success) AppendLog(Contouring.Text.StringTable.GetString49(), DetailPrefix, true);
                        }
                        else
                        {
                            // Some errors may not have resolutions/defaultresolutions
                            AppendLog(Contouring.Text.StringTable.GetString50(), DetailPrefix, true);

                            // Resolving a failure that has no resolutions may throw. The exception
                            // is swallowed, so the failure stays unresolved and success keeps its
                            // earlier value.
                            try
                            {
                                failuresAccessor.ResolveFailure(failureMessage);
                                AppendLog(Contouring.Text.StringTable.GetString51(), DetailPrefix, true);
                                success = true;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else if (failureSeverity == FailureSeverity.DocumentCorruption)
                {
                    // A null prefix makes AppendLog write the timestamp header instead. Corruption
                    // does not resolve anything, so the batch rolls back unless another failure
                    // set success.
                    AppendLog(Contouring.Text.StringTable.GetString52(), null, true);
                    AppendLog(Contouring.Text.StringTable.GetString53() + failuresAccessor.GetTransactionName(), null, true);
                }
            }

            // success is shared by the whole batch. One deleted warning or resolved error commits
            // the transaction. A batch of kept warnings only is passed on with Continue. Any other
            // batch where nothing was deleted or resolved is rolled back after a message box.
            if (success)
            {
                e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
            }
            else if (onlyWarnings)
            {
                e.SetProcessingResult(FailureProcessingResult.Continue);
            }
            else
            {
                string msg = Contouring.Text.StringTable.GetString54();
                MessageBox.Show(msg, Contouring.Text.StringTable.GetString55(), MessageBoxButton.OK, MessageBoxImage.Warning);
               
                e.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
            }
        }

        /// <summary>
        /// Each call opens, appends to and closes the file, so nothing is buffered between calls.
        /// writeThis = false adds text without making OpenLogFile show the file.
        /// </summary>
        public void AppendLog(string logMessage, string prefix = null, bool writeThis = true)
        {
            if (prefix == null) System.IO.File.AppendAllText(LogFilePath, Contouring.Text.StringTable.GetString56() + LicenseHelpers.UpdateExtensions.GetLogHeader() + logMessage);
            else System.IO.File.AppendAllText(LogFilePath, Contouring.Text.StringTable.GetString56() + prefix + logMessage);
            if (writeThis) LoggedAnything = true;
            return;
        }

        public void OpenLogFile()
        {
            if (LoggedAnything)
            {
                try
                {
                    // The program to launch comes from the string table, with the log path as its
                    // argument. If the launch fails, the exception is ignored.
                    System.Diagnostics.Process.Start(Contouring.Text.StringTable.GetString57(), LogFilePath);
                }
                catch (Exception)
                {
                }
            }

            return;
        }
    }

    /// <summary>
    /// A P/Invoke declaration for user32 SetForegroundWindow. It returns false when Windows does
    /// not bring the window to the front.
    /// </summary>
    public class ForegroundWindowNative
    {
        [DllImport("USER32.DLL", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }

    public static class DebugTrace
    {
        /// <summary>
        /// The caller attributes are filled in at each call site with the calling file path, line
        /// and member. Only the file name part of the path is printed. A null message is passed to
        /// the format as null.
        /// </summary>
        public static void WriteDebugLine(object message = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
        {
            string fileName = System.IO.Path.GetFileName(filePath);
            Console.WriteLine(string.Format(Contouring.Text.StringTable.GetString61(), fileName, lineNumber, memberName, message != null ? message.ToString() : null));
        }
    }
}
