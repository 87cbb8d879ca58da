namespace Fentetor
{
    /// <summary>The application's members the settings editor and its session read.</summary>
    public partial class App
    {
        /// <summary>The window registry key of the notice that lists hosts tagged one by one.</summary>
        public const string HostTagNoticeKey = nameof(HostTagNoticeKey);
    }
}
