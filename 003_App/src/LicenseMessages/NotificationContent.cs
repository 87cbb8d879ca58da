/*
 * Holds the title and message of a license notification; HasTrialNotice is computed by checking
 * whether Message contains the trial notice text, and its setter ignores the value.
 */
using System;
using System.Linq;
using Contouring.Text;

namespace LicenseMessages
{
    public class NotificationContent : ObservableModel
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public bool HasTrialNotice
        {
            get
            {
                return Message.Contains(StringTable.TrialNoticeText());
            }
            set
            {
                // Nothing to do
            }
        }
    }
}
