/*
 * Holds batch settings as a partial IRecord class; each property is virtual and starts at a fixed
 * default until set.
 */
using App.Contracts3;

namespace Configuration2 {
		public partial class BatchOptions : IRecord {
				public virtual int BatchSize { get; set; } = 1;
				public virtual int MaxBatches { get; set; } = 1;
				public virtual int Parallelism { get; set; } = 5;
				public virtual int Timeout { get; set; } = 200;
				public virtual int BufferSize { get; set; } = 32;
		}
}
