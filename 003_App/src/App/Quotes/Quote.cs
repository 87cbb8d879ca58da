/*
 * An entity holding a configuration, a score and a holdings frame, each a virtual property over a
 * private field.
 */
namespace App.Quotes {
    public class Quote : App.Core.EntityBase, RecordContracts.Curve2, RecordContracts.IGeometryItem, App.Core.IValued {
        private App.Contracts.Config2 config;
        public virtual App.Contracts.Config2 Config {
            get => config;
            set => config = value;
        }
        private double score;
        [Annotations4.IndexLabelTag]
        public virtual double Score {
            get => score;
            set => score = value;
        }
        public virtual Defaults.Frame Holdings {
            get => holdings;
            set => holdings = value;
        }
        /// <summary>
        /// Created at construction, so Holdings reads non-null until something assigns null.
        /// </summary>
        private Defaults.Frame holdings = new Defaults.Frame();
    }
}
