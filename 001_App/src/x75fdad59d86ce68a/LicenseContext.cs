// The licence state the licence code reads and writes (App/Extensions/T.api.cs, LicenseHelper.cs,
// LicenseUi): the product and host version it is asked for, the registry keys that hold the
// licence key and the seat flag, and the status of the last check. The licence code creates
// none: the licence window and the commands that check a licence are handed it.
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using LicManager.Data.Enums;
using Model.Phases;
using Model.Segments;

namespace x75fdad59d86ce68a
{
    public class LicenseContext
    {
        /// <summary>Root of the keys under HKEY_CURRENT_USER that hold the licence key and seat flag.</summary>
        public static string RegistryRoot { get; set; }

        /// <summary>The note shown while a licence request runs.</summary>
        public static LicenseProgress Progress { get; } = new LicenseProgress();

        public string ProductName { get; set; }
        public string ProductFamily { get; set; }
        /// <summary>The host version the licence is checked for.</summary>
        public string RevitVersion { get; set; }

        /// <summary>The licence key in use; ResponseCode.Empty until one is known.</summary>
        public string SubscriptionId { get; set; } = ResponseCode.Empty;

        /// <summary>Registry key paths (HKEY_CURRENT_USER, then HKEY_LOCAL_MACHINE when read).</summary>
        public List<string> RegistryKeys { get; set; } = new List<string>();

        /// <summary>Not licensed until a check says otherwise.</summary>
        public LicenseStatus Status { get; set; } = LicenseStatus.Uninitialized;
        public PhaseKind LicenseType { get; set; }

        /// <summary>This machine's hardware ids, as sent when the licence is moved to it.</summary>
        public string HardwareIdForTransfer { get; set; }
        /// <summary>This machine's hardware ids, recorded when they no longer match the licence's.</summary>
        public string g { get; set; }

        public string DataDirectory { get; set; }
        public string LogFilePath { get; set; }
        /// <summary>The host's process, whose main window owns the licence windows.</summary>
        public Process j { get; set; } = Process.GetCurrentProcess();

        /// <summary>Shows a licence window over the host's main window, modal or not.</summary>
        public void ShowNotification(Window window, bool modal)
        {
            new WindowInteropHelper(window).Owner = j.MainWindowHandle;
            if (modal) window.ShowDialog();
            else window.Show();
        }
    }

    /// <summary>The progress note of a licence request: its text while the request runs.</summary>
    public class LicenseProgress
    {
        public LicenseContext Context { get; private set; }
        public string Text { get; private set; }

        public void Show(LicenseContext context, string text)
        {
            Context = context;
            Text = text;
        }

        public void Close()
        {
            Context = null;
            Text = null;
        }
    }
}
