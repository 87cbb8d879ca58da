namespace WindowServices
{
    /// <summary>Opens a link in the user's browser: part 001's App.Extensions.LicenseManager.OpenUrl under the settings editor's name.</summary>
    public static class LinkLauncher
    {
        public static void Open(string url) => global::App.Extensions.LicenseManager.OpenUrl(url);
    }
}
