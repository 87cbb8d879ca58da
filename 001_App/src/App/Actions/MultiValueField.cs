/*
 * Builds an IRecord from named values through ArgumentInvoker.BuildRecord. The node works in one
 * of two modes, chosen at construction and held in IsFixedList. In fixed mode, each input's
 * Description is a record key and the arguments supply the values in the same order. Inputs may be
 * set, refreshed or removed only in this mode. Otherwise, the node has exactly two inputs: a list
 * of keys and a list of values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using App.Contracts3;
using Properties;
using Resources;

namespace App.Actions
{
    /// <summary>
    /// Create a class instance for use in dynamic nodes.
    /// </summary>
    public partial class MultiValueField : NodeBase
    {
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameSpace;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string signature;
        /// <summary>
        /// Chooses the mode. It is set only by the constructors here and read by Run, CanRefresh,
        /// CanSetInput and DisableInput.
        /// </summary>
        protected bool IsFixedList;

        public override Guid NodeId
        {
            get { return this.nodeId; }
            protected set { this.nodeId = value; }
        }

        public override string Name
        {
            get { return this.name; }
            protected set { this.name = value; }
        }

        public override string Namespace
        {
            get { return this.nameSpace; }
            protected set { this.nameSpace = value; }
        }

        public override string Signature
        {
            get { return this.signature; }
            protected set { this.signature = value; }
        }

        public override Bitmap Icon
        {
            get { return this.icon; }
            protected set { this.icon = value; }
        }
        #endregion

        /// <summary>
        /// For a call like new MultiValueField(), C# overload resolution picks this parameterless
        /// constructor over the optional-parameter one. The result matches passing true.
        /// </summary>
        public MultiValueField()
        {
            Icon = ImageResources.Bitmap27;
            NodeId = new Guid(StringTable.MultiValueNodeId());
            Name = StringTable.MultiValueName();
            Namespace = StringTable.MultiValueNamespace();
            Signature = StringTable.MultiValueSignature();
            this.IsFixedList = true;
            // Fixed mode starts with no inputs. Each input added later contributes its Description
            // as a key.
            this.Inputs = new List<ColumnSpec>();
            Outputs = new List<ColumnSpec> { new ColumnSpec() { TargetType = typeof(IRecord), Alignment = Phase2.Pause, Description = StringTable.RecordOutputName(), Caption = StringTable.RecordOutputCaption(), Sortable = true } };
        }

        public MultiValueField(bool isFixedList = true)
        {
            Icon = ImageResources.Bitmap27;
            NodeId = new Guid(StringTable.MultiValueNodeId());
            Name = StringTable.MultiValueName();
            Namespace = StringTable.MultiValueNamespace();
            Signature = StringTable.MultiValueSignature();
            this.IsFixedList = isFixedList;
            // In non-fixed mode the input order matters: Run reads the keys from arguments[0] and
            // the values from arguments[1].
            if (isFixedList) this.Inputs = new List<ColumnSpec>();
            else this.Inputs = new List<ColumnSpec> 
            { 
                new ColumnSpec() { TargetType = typeof(List<string>), Alignment = Phase2.Stop, Description = StringTable.KeysInputName(), Caption = StringTable.KeysInputCaption(), Sortable = true }, 
                new ColumnSpec() { TargetType = typeof(List<object>), Alignment = Phase2.Stop, Description = StringTable.ValuesInputName(), Caption = StringTable.ValuesInputCaption(), Sortable = true } 
            };
            Outputs = new List<ColumnSpec> { new ColumnSpec() { TargetType = typeof(IRecord), Alignment = Phase2.Pause, Description = StringTable.RecordOutputName(), Caption = StringTable.RecordOutputCaption(), Sortable = true } };
        }

        public override object Run(List<object> arguments)
        {
            if (IsFixedList)
            {
                // Keys follow input order, so the values must line up by position. For example,
                // inputs described "A" and "B" with arguments 1 and 2 give names [A, B] and values
                // [1, 2].
                var names = Inputs.Select(spec => spec.Description).ToList();
                return ArgumentInvoker.BuildRecord(names, arguments, StringTable.Text010());
            }
            else
            {
                // An argument of the wrong type reaches BuildRecord as null through the as cast. A
                // list with fewer than two arguments throws when indexed.
                return ArgumentInvoker.BuildRecord(arguments[0] as List<string>, arguments[1] as List<object>, StringTable.Text010());
            }
        }

        /// <summary>
        /// Only fixed mode allows a refresh, because the key/value layout always has exactly two
        /// inputs.
        /// </summary>
        public override bool CanRefresh()
        {
            return this.IsFixedList;
        }

        public override bool CanSetInput(int index, string inputName)
        {
            return this.IsFixedList;
        }

        public override bool DisableInput(string inputName)
        {
            // Returns false in non-fixed mode or for a null name. Otherwise it returns true, even
            // when no input matched.
            if (!this.IsFixedList || inputName is null) return false;
            else
            {
                // Only the first input with a matching Description is removed.
                var index = this.Inputs.FindIndex(spec => spec.Description == inputName);
                if (index >= 0)
                {
                    Inputs.RemoveAt(index);
                    // inputGetters runs parallel to Inputs. Removing the same index keeps getter i
                    // reading input i.
                    inputGetters.RemoveAt(index);
                }
                return true;
            }
        }
    }
}
