/*
 * Declares labelled message types that share the same two interfaces; each carries at most a
 * couple of fields, and several carry none.
 */
using System.Collections.Generic;

namespace Messaging {
	public class CommandRequest : Configuration.ILabeled , App.Core.IValued { }
	public class BatchMessage : Configuration.ILabeled , App.Core.IValued {
		/// <summary>
		/// Payload stays null until a sender assigns it.
		/// </summary>
		public virtual IEnumerable<object> Payload { get => payload; set => payload = value; }
		private IEnumerable<object> payload;
	}

	public class EventNotice : Configuration.ILabeled , App.Core.IValued { }
	public class ReceiptMessage : Configuration.ILabeled , App.Core.IValued {
		public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }
		/// <summary>
		/// Receipts start enabled.
		/// </summary>
		private bool isEnabled = true;
	}
	
	public class EmailMessage : Configuration.ILabeled , App.Core.IValued {
		public virtual string Subject { get => subject; set => subject = value; }
		/// <summary>
		/// Headers is not virtual and stays null until assigned, so callers must create the
		/// dictionary before adding entries.
		/// </summary>
		public Dictionary<string , object> Headers { get => headers; set => headers = value; }
		private string subject;
		private Dictionary<string , object> headers;
	}
	public class AckMessage : Configuration.ILabeled , App.Core.IValued {
		public virtual bool IsRequired { get => isRequired; set => isRequired = value; }
		/// <summary>
		/// Acknowledgements start as required.
		/// </summary>
		private bool isRequired = true;
	}

	public class TextMessage : Configuration.ILabeled , App.Core.IValued {
		public virtual string Body { get => body; set => body = value; }
		private string body;
	}
	public class PingMessage : Configuration.ILabeled , App.Core.IValued { }

	public class NoticeMessage : Configuration.ILabeled , App.Core.IValued {
		/// <summary>
		/// Sender, like Body and Recipient, stays null until assigned.
		/// </summary>
		public virtual string Sender { get => sender; set => sender = value; }
		private string sender;
	}
	public class HeartbeatMessage : Configuration.ILabeled , App.Core.IValued { }

	public class ReplyMessage : Configuration.ILabeled , App.Core.IValued {
		public virtual string Recipient { get => recipient; set => recipient = value; }
		private string recipient;
	}
}
