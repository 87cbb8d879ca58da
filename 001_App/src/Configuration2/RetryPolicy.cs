/*
 * Holds retry settings as an IRecord: a capacity, a decay factor, an interval and a retry count.
 */
using App.Contracts3;

namespace Configuration2 {
		public partial class RetryPolicy : IRecord {
				public virtual double Capacity { get; set; } = 100;
				public virtual double Decay { get; set; } = .99;
				public virtual int Interval { get; set; } = 1000;
				public virtual int Retries { get; set; } = 10;
		}
}
