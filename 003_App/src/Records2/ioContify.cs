/*
 * Declares plain attribute records: a label holder, a numeric parameter set, and two list sets
 * that pair Guids with curves. Each property is a virtual wrapper over a field, with no
 * validation.
 */
using System.Collections.Generic;
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace Records2
{
    public class NameHolder : IBaseRecord, AttributeInfo, IValued
    {
        public virtual string Label
        {
            get => label;
            set => label = value;
        }

        /// <summary>
        /// The default label is read from the string table when each instance is constructed.
        /// </summary>
        private string label = StringTable.GetString1();
    }
    public class ParameterSet : AttributeInfo, IValued
    {
        public virtual double? MinValue
        {
            get => minValue;
            set => minValue = value;
        }
        public virtual double? MaxValue
        {
            get => maxValue;
            set => maxValue = value;
        }
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
        public virtual System.Guid Key
        {
            get => key;
            set => key = value;
        }
        public virtual double? Step
        {
            get => step;
            set => step = value;
        }

        /// <summary>
        /// A null bound or step means unset. Nothing here enforces MinValue &lt;= MaxValue or a
        /// positive Step. A new set starts disabled, with Key equal to Guid.Empty.
        /// </summary>
        private double? minValue = null;
        private double? maxValue = null;
        private bool isEnabled = false;
        private System.Guid key;
        private double? step = null;
    }
    public class IdListSet : IListBase, AttributeInfo, IValued
    {
        public virtual List<System.Guid> Ids
        {
            get => ids;
            set => ids = value;
        }

        public virtual List<Curve3> Targets
        {
            get => targets;
            set => targets = value;
        }

        /// <summary>
        /// Unlike the other records, these lists start null, not empty, and no code here keeps Ids
        /// and Targets the same length.
        /// </summary>
        private List<System.Guid> ids;
        private List<Curve3> targets;
    }
    public class ItemListSet : IListBase, AttributeInfo, IValued
    {
        public virtual List<System.Guid> Keys
        {
            get => keys;
            set => keys = value;
        }

        public virtual List<Curve3> Elements
        {
            get => elements;
            set => elements = value;
        }

        /// <summary>
        /// Keys and Elements also start null and are independent lists.
        /// </summary>
        private List<System.Guid> keys;
        private List<Curve3> elements;
    }
}
