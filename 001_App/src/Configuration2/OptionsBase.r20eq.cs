namespace Configuration2 {
		// Written from its callers (ElementQueries GroupRebarSets, RebarGeometry ClusterElementsByGroup): the clustering distance of a
		// settings group's elements, handed to ClusterByPosition as its largest distance.
		public abstract partial class OptionsBase {
				public virtual ClusterOptions Clustering { get; set; } = new ClusterOptions();
		}
		public class ClusterOptions : App.Contracts3.IRecord {
				public virtual double Tolerance { get; set; }
		}
}
