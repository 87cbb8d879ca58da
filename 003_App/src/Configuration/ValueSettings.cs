/*
 * An entity that adds Host and Path, each starting from the same string-table value as the entity
 * name.
 */
using MathNet.Numerics.LinearAlgebra;
using Contouring.Text;

namespace Configuration {
	public class ValueSettings : App.Core.EntityBase {
		public virtual string Host { get => host; set => host = value; }
		public virtual string Path { get => path; set => path = value; }

		private string host = StringTable.GetString1();
		private string path = StringTable.GetString1();
	}
}
