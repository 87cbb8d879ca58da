/*
 * Constraint source over App.Paths.Record items whose single value is the Scale, tagged Order,
 * alongside a Label2 Caption, a Samples bag, a ConstraintMode Category and a Flag; every accessor
 * is a direct field read or write.
 */
namespace App.Constraints
{
    public class ScalarSample : Core.RecordBase, IConstraintSource<App.Paths.Record>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        /// <summary>
        /// Left null until a Caption is assigned.
        /// </summary>
        private Label2 caption;

        [PropertyTags.Order]
        public virtual double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public virtual Label2 Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public virtual Core.Bag<App.Paths.Record> Samples
        {
            get { return samples; }
            set { samples = value; }
        }

        public virtual ConstraintMode Category
        {
            get { return category; }
            set { category = value; }
        }

        public virtual bool Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        private double scale = 0d;
        /// <summary>
        /// Samples starts as an empty bag for each instance.
        /// </summary>
        private Core.Bag<App.Paths.Record> samples = new Core.Bag<App.Paths.Record>();
        private ConstraintMode category = ConstraintMode.Default2;
        private bool flag = false;

    }
}
