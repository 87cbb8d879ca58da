namespace Fentetor
{
    /// <summary>The application's members the tagging run over views reads (issue 8, job 2; written from its callers).</summary>
    public partial class App
    {
        /// <summary>The host objects of the running command (the licence context), as the run names them.</summary>
        public static Licensing.LicensedCommandBase CommandContext => cFe;

        public static Licensing.LicensedCommandBase UiContext => cFe;

        public static Licensing.LicensedCommandBase RevitContext => cFe;

        /// <summary>The review window of the last run (the page window slot the review events reach).</summary>
        public static System.Windows.Window cFg { get => PageWindow; set => PageWindow = value; }

        public static System.Windows.Window ResultWindow { get => PageWindow; set => PageWindow = value; }
    }
}
