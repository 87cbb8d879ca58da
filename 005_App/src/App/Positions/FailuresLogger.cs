/*
 * Logs the Revit failure messages raised during a transaction to a timestamped text file in the
 * temp folder, and decides how each batch of failures ends. OnFailuresProcessing has the signature
 * of a handler for Revit's failures-processing event. For each message it writes the description
 * and the failing element ids through WriteLog. It then deletes warnings or resolves errors
 * according to the flags given to the constructor. A batch commits if anything was handled,
 * continues if only warnings were seen, and otherwise shows a modal prompt and rolls back.
 * HasLoggedFailures and FailureCount stay on the instance across events, and OpenLog shows the
 * file in Notepad once something has been written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using Fentetor.Lib.Controls;
namespace App.Positions;

public class LogStrings
{
    public static string TitleText = "Autodesk Revit 2026 Journal";
    public static string SubtitleText = "Journal";
}

public class FailuresLogger
{
    private static string _errorLogBanner = "╔══════════════════════════════════════════════════════════╗\n║                      ERROR LOG                           ║\n╚══════════════════════════════════════════════════════════╝";
    private static string _warningsBanner = "╔══════════════════════════════════════════════════════════╗\n║                      WARNINGS                            ║\n╚══════════════════════════════════════════════════════════╝";
    private static string _elementsBanner = "╔══════════════════════════════════════════════════════════╗\n║                   IMPACTED ELEMENTS                      ║\n╚══════════════════════════════════════════════════════════╝";

    public string LogFilePath;
    /// <summary>
    /// FailureCount counts only the DeleteElements resolutions applied under ResolveWithFallback.
    /// This class never resets it, so it adds up over every event the instance handles, and
    /// MaxFailures is its limit.
    /// </summary>
    public int FailureCount;
    public int MaxFailures;
    public bool DeleteWarnings;
    public bool ResolveErrors;
    public bool ResolveWithFallback;
    public bool HasLoggedFailures;

    public FailuresLogger(bool deleteWarnings, bool resolveErrors, int maxFailures, bool resolveWithFallback)
    {
        DeleteWarnings = deleteWarnings;
        ResolveErrors = resolveErrors;
        MaxFailures = maxFailures;
        ResolveWithFallback = resolveWithFallback;
        FailureCount = 0;
        // The timestamp only goes down to seconds, so two loggers built within the same second get
        // the same path, and the second constructor's WriteAllText truncates what the first wrote.
        string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        LogFilePath = Path.Combine(Path.GetTempPath(), $"RevitFailureLog_{timestamp}.txt");
        // This write goes straight to the file, not through WriteLog, so HasLoggedFailures stays
        // false and OpenLog does nothing until a failure or another marked write arrives.
        File.WriteAllText(LogFilePath, EnvironmentInfo.GetTimestamp() + "\nProcessing...\n");
        HasLoggedFailures = false;
    }

    public void OnFailuresProcessing(object sender, FailuresProcessingEventArgs args)
    {
        FailuresAccessor accessor = args.GetFailuresAccessor();
        IList<FailureMessageAccessor> messages = accessor.GetFailureMessages();
        // An empty batch is passed on without logging anything and leaves HasLoggedFailures
        // unchanged.
        if (messages.Count == 0)
        {
            args.SetProcessingResult(FailureProcessingResult.Continue);
            return;
        }
        HasLoggedFailures = true;
        // One handled failure is enough to commit the whole batch, even if other failures were
        // left untouched. A batch of kept warnings only continues.
        bool handled = false;
        bool onlyWarnings = true;
        foreach (FailureMessageAccessor failure in messages)
        {
            // Each message starts with the error-log banner, whatever its severity; with empty
            // text only the banner itself is written.
            WriteLog("", _errorLogBanner);
            FailureSeverity severity = failure.GetSeverity();
            // Errors and corruption both clear onlyWarnings, so a batch that contains either one
            // and has nothing handled ends in the rollback prompt.
            if (severity != FailureSeverity.Warning) onlyWarnings = false;
            if (severity == FailureSeverity.Warning)
            {
                WriteLog("ERROR: " + failure.GetDescriptionText().Replace(Environment.NewLine, " | "), _warningsBanner);
                WriteLog("  Affected Elements:", _warningsBanner);
                foreach (ElementId id in failure.GetFailingElementIds())
                {
                    WriteLog(id.ToString(), _elementsBanner);
                }

                // With DeleteWarnings off, the warning stays in the accessor and does not count as
                // handled.
                if (DeleteWarnings)
                {
                    accessor.DeleteWarning(failure);
                    WriteLog("  ✓ Error dismissed/deleted", _warningsBanner);
                    handled = true;
                }
            }
            else if (severity == FailureSeverity.Error)
            {
                WriteLog("WARNING: " + failure.GetDescriptionText().Replace(Environment.NewLine, " | "), _warningsBanner);
                // This is checked before anything is resolved for this message. Example: with
                // MaxFailures 2, three fallback deletions raise FailureCount to 3, and the next
                // error rolls back. The early return skips the rest of the batch and overrides any
                // failure already handled in it.
                if (FailureCount > MaxFailures)
                {
                    WriteLog("  ⚠ Maximum swaps reached - transaction will be rolled back", _warningsBanner);
                    args.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
                    return;
                }
                WriteLog("  Affected Elements:", _warningsBanner);
                foreach (ElementId id in failure.GetFailingElementIds())
                {
                    WriteLog(id.ToString(), _elementsBanner);
                }

                if (ResolveErrors)
                {
                    if (failure.HasResolutions())
                    {
                        WriteLog("  * Trying: " + failure.GetDefaultResolutionCaption(), _warningsBanner);
                        // A resolution that deletes elements is applied only when
                        // ResolveWithFallback is set, and only those applications add to
                        // FailureCount. Every other resolution type is applied unconditionally.
                        if (failure.GetCurrentResolutionType() == FailureResolutionType.DeleteElements)
                        {
                            if (ResolveWithFallback)
                            {
                                accessor.ResolveFailure(failure);
                                FailureCount++;
                                handled = true;
                            }
                        }
                        else
                        {
                            accessor.ResolveFailure(failure);
                            handled = true;
                        }
                        if (handled) WriteLog("  ✓ Warning resolved", _warningsBanner);
                    }
                    else
                    {
                        WriteLog("  * No resolution, dismissing...", _warningsBanner);
                        // If ResolveFailure throws, the exception is dropped and this message is
                        // left as it was.
                        try
                        {
                            accessor.ResolveFailure(failure);
                            WriteLog("  ✓ Dismissed", _warningsBanner);
                            handled = true;
                        }
                        catch (Exception) { }
                    }
                }
            }
            else if (severity == FailureSeverity.DocumentCorruption)
            {
                // A null header makes WriteLog put a timestamp in front instead of a banner.
                // Corruption is only logged: it is never resolved or counted as handled.
                WriteLog("CORRUPTION", null);
                WriteLog("Transaction: " + accessor.GetTransactionName(), null);
            }
        }
        // Order matters here: any handled failure wins over both the warnings-only case and the
        // prompt.
        if (handled)
        {
            args.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
        }
        else if (onlyWarnings)
        {
            args.SetProcessingResult(FailureProcessingResult.Continue);
        }
        else
        {
            // The modal box blocks until it is dismissed, and the result is a rollback whatever
            // the user does.
            string message = "Revit encountered a warning that requires attention.\n\n" + "Click OK to cancel the operation.";
            MessageBox.Show(message, "Revit Failure Detected", MessageBoxButton.OK, MessageBoxImage.Warning);
            args.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
        }
    }

    /// <summary>
    /// Every entry starts on a new line, prefixed by the header when one is given or by the current
    /// timestamp when it is null. The file is reopened and appended on each call. Passing
    /// markLogged false writes the entry without making OpenLog show the file.
    /// </summary>
    public void WriteLog(string message, string header = null, bool markLogged = true)
    {
        if (header == null) File.AppendAllText(LogFilePath, "\n" + EnvironmentInfo.GetTimestamp() + message);
        else File.AppendAllText(LogFilePath, "\n" + header + message);
        if (markLogged) HasLoggedFailures = true;
    }

    /// <summary>
    /// Launches Notepad on the log only when something has been logged; if the process fails to
    /// start, the error is ignored.
    /// </summary>
    public void OpenLog()
    {
        if (HasLoggedFailures)
        {
            try
            {
                Process.Start("notepad.exe", LogFilePath);
            }
            catch (Exception) { }
        }
    }
}

/// <summary>
/// P/Invoke into user32's SetForegroundWindow, which takes a native window handle and reports
/// whether that window was brought to the foreground.
/// </summary>
public class NativeMethods
{
    [DllImport("USER32.DLL", EntryPoint = "SetForegroundWindow")] public static extern bool SetForegroundWindow(nint hWnd);
}
