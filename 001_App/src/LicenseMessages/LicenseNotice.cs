/*
 * Holds a license notice's title and message, and reports whether the message includes the
 * trial-expired text.
 */
using Resources;

namespace LicenseMessages
{
    public class LicenseNotice : LicenseUi.NotifyBase
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public bool HasSpecificMessage
        {
            get { return Message.Contains(StringTable.TrialVersionExpired()); }
            set { }
        }
    }
}
