using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Attribute used to specify column header values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SequenceAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Position accepts any int, including negatives and duplicates across several
        /// SequenceAttributes on one method.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int position = 0;

        /// <summary>
        /// Column header location value.
        /// </summary>
        public virtual int Position
        {
            get => position;

            private set => position = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string header = StringTable.Text010();

        /// <summary>
        /// Column header row value.
        /// </summary>
        public virtual string Header
        {
            get => header;

            private set => header = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string format = StringTable.Text010();

        /// <summary>
        /// Column header text value.
        /// </summary>
        public virtual string Format
        {
            get => format;

            private set => format = value;
        }

        /// <summary>
        /// Attribute providing column data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AttributeBase binding = null;

        /// <summary>
        /// Attribute providing column data.
        /// </summary>
        public virtual AttributeBase Binding
        {
            get => binding;
        }

        /// <summary>
        /// Constructor for the SequenceAttribute attribute.
        /// </summary>
        /// <param name="tableColumnHeaderIndex">The header column location value.</param>
        /// <param name="tableColumnHeaderRowName">The header column row value.</param>
        /// <param name="tableColumnHeaderColumnName">The header column text.</param>
        public SequenceAttribute(int tableColumnHeaderIndex, string tableColumnHeaderRowName, string tableColumnHeaderColumnName)
        {
            // The other overloads either chain here or repeat these three assignments, so all
            // three are always set.
            Position = tableColumnHeaderIndex;
            Header = tableColumnHeaderRowName;
            Format = tableColumnHeaderColumnName;
        }

        /// <summary>
        /// Constructor for the SequenceAttribute attribute.
        /// </summary>
        /// <param name="tableColumnHeaderIndex">The header column location value.</param>
        /// <param name="tableColumnHeaderRowName">The header column row value.</param>
        /// <param name="tableColumnHeaderColumnName">The header column text.</param>
        /// <param name="type">Attribute type used to optionally provide column data.</param>
        public SequenceAttribute(int tableColumnHeaderIndex, string tableColumnHeaderRowName, string tableColumnHeaderColumnName,
            Type type)
            : this(tableColumnHeaderIndex, tableColumnHeaderRowName, tableColumnHeaderColumnName)
        {
            // Binding stays null for a null, abstract or non-AttributeBase type; CreateInstance
            // throws when there is no public parameterless constructor.
            if (type != default && typeof(AttributeBase).IsAssignableFrom(type) && !type.IsAbstract)
            {
                binding = (AttributeBase)Activator.CreateInstance(type);
            }
        }

        /// <summary>
        /// Constructor for the SequenceAttribute attribute.
        /// </summary>
        /// <param name="tableColumnHeaderIndex">The header column location value.</param>
        /// <param name="tableColumnHeaderRowName">The header column row value.</param>
        /// <param name="tableColumnHeaderColumnName">The header column text.</param>
        /// <param name="attribute">Attribute used to optionally provide column data.</param>
        /// <param name="type">Not used.</param>
        public SequenceAttribute(int tableColumnHeaderIndex, string tableColumnHeaderRowName, string tableColumnHeaderColumnName,
            AttributeBase attribute, Type type)
        {
            // Repeats the base assignments instead of chaining. The type argument is ignored and
            // the given instance is stored directly.
            Position = tableColumnHeaderIndex;
            Header = tableColumnHeaderRowName;
            Format = tableColumnHeaderColumnName;

            binding = attribute;
        }
    }
}
