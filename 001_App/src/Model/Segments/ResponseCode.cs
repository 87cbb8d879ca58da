// The answers the licence code compares a licence-server reply and a stored key with:
// ConnectionFailed (also read as Error) is the body LicenseHelper.RequestWithRetries returns when
// no request got through; Empty (also read as aE) is what LicenseHelper.GetInstallLocation returns
// when no licence key is stored.
using Resources;

namespace Model.Segments
{
    public static class ResponseCode
    {
        public static readonly string ConnectionFailed = StringTable.Text047();
        public static readonly string Error = ConnectionFailed;
        public static readonly string Empty = string.Empty;
        public static readonly string aE = Empty;
    }
}
