namespace Configuration2 {
		// The clustering distance of a settings group's elements: ElementExtensions.Rebar GroupRebarSets and
		// RebarGeometry ClusterElementsByGroup hand it to ClusterByPosition as its largest distance.
		public abstract partial class OptionsBase {
				public virtual ClusterOptions Clustering { get; set; } = new ClusterOptions();
		}
		public class ClusterOptions : App.Contracts3.IRecord {
				public virtual double Tolerance { get; set; }
		}
}
