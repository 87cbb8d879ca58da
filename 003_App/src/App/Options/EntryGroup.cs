/*
 * These option types compose IOption values. EntryGroup maps names to IOptionBase entries, and
 * KeyedGroup maps INode keys to options. WrapperOption wraps one inner option. CodedOption carries
 * a code, and RangeOption adds a label and a numeric minimum and maximum to it.
 */
using System.Collections.Generic;
using App.Model;
using Contouring.Text;
using Numerics3;

namespace App.Options
{
    public class EntryGroup : IOption, IValued
    {
		/// <summary>
		/// Unlike the other properties here, Entries is not virtual, so subclasses cannot override
		/// it.
		/// </summary>
		public Dictionary<string, IOptionBase>
            Entries
        {
            get => _entries;
            set => _entries = value;
        }
        private Dictionary<string, IOptionBase>
            _entries = new Dictionary<string, IOptionBase>();
    }

    public class KeyedGroup : IOption, IValued
    {
        public virtual Dictionary<INode, IOption> ByKey
        {
            get => _byKey; 
            set => _byKey = value; 
        }
        /// <summary>
        /// Uses the default comparer, so keys match by reference unless the node type overrides
        /// Equals; the INode classes in the model namespace do not.
        /// </summary>
        private Dictionary<INode, IOption> _byKey = new Dictionary<INode, IOption>(); 
    }

    /// <summary>
    /// Declared before its base class, which C# allows; it inherits Code from CodedOption.
    /// </summary>
    public class RangeOption : CodedOption
    {
        public virtual string Label
        {
            get => _label; 
            set => _label = value;
        }
        private string _label = StringTable.GetString1();

		public virtual double Minimum
        {
            get => _minimum; 
            set => _minimum = value; 
        }
        /// <summary>
        /// NaN stands for an unset bound. Any comparison with NaN is false, so a check such as
        /// value &gt;= Minimum fails until a bound is assigned.
        /// </summary>
        private double _minimum = double.NaN;

        public virtual double Maximum
        {
            get => _maximum;
            set => _maximum = value; 
        }
        private double _maximum = double.NaN;
    }

    public class WrapperOption : IOption, IValued
    {
        public virtual IOption Inner
        {
            get => _inner;
            set => _inner = value;
        }
        /// <summary>
        /// Starts null.
        /// </summary>
        private IOption _inner; 
    }

    public class CodedOption : IOptionBase, IOption, IValued
    {
		public virtual string Code
        {
            get => _code;
            set => _code = value;
        }
        private string _code = StringTable.GetString1();
    }
}
