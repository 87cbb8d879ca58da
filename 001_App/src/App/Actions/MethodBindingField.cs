/*
 * Binds a node to the handler methods from DiffExtensions and runs the chosen one on a deep copy
 * of its first argument. UpdateOutputs records whether the bound method returns void, and Run
 * reads that flag. A void method therefore yields the modified copy of its target rather than
 * nothing. Its output column is typed after the method's first parameter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using Properties;
using ObjectDiffing;
using Reflection.Documentation;
using Resources;

namespace App.Actions
{
    /// <summary>
    /// Run a method dynamically.
    /// </summary>
    public partial class MethodBindingField : NodeBase
    {
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string signature;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameSpace;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool allowCoercion;
        /// <summary>
        /// Set by UpdateOutputs whenever the bound method changes. Run reads it to decide whether
        /// to return the modified first argument instead of the base result.
        /// </summary>
        private bool returnsVoid;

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

        public override string Signature
        {
            get { return this.signature; }
            protected set { this.signature = value; }
        }

        public override string Namespace
        {
            get { return this.nameSpace; }
            protected set { this.nameSpace = value; }
        }

        public override bool AllowCoercion
        {
            get { return this.allowCoercion; }
            protected set { this.allowCoercion = value; }
        }

        public override Bitmap Icon
        {
            get { return this.icon; }
            protected set { this.icon = value; }
        }

        #endregion

        public MethodBindingField()
        {
            Icon = ImageResources.Bitmap36;
            NodeId = new Guid(StringTable.MethodBindingNodeId());
            Name = StringTable.GetCachedText472();
            Namespace = StringTable.DynamicNamespaceText();
            Signature = StringTable.MethodBindingSignature();
            AllowCoercion = false;

            this.returnsVoid = false;
            // Supplies the candidate methods. The base class decides which one is bound and then
            // runs it.
            this.BindSequence<MethodBase>(DiffExtensions.GetHandlerMethods());
        }

        public override object Run(List<object> arguments)
        {
            // Needs a non-null list with at least one element whose first element is not null. An
            // empty list or a null first argument skips both the clone and the result
            // substitution.
            bool hasTarget = arguments != null && arguments.Count >= 1 && arguments[0] != null;
            // The bound method works on the clone, so the object handed in by the upstream node is
            // left unchanged.
            if (hasTarget) { arguments[0] = Cloner.DeepClone<object>(arguments[0]); }
            object result = base.Run(arguments);
            // A void method gives no useful result, so the mutated clone is passed downstream
            // instead. Without a target, the base result is returned as is.
            if (this.returnsVoid && hasTarget) { result = arguments[0]; }
            return result;
        }

        protected override void UpdateOutputs(MethodBase method)
        {
            this.returnsVoid = ReflectionHelpers.GetReturnType(method) == typeof(void);
            if (this.returnsVoid)
            {
                // A void method's first parameter is the object it changes, so that parameter's
                // type becomes the output type.
                ParameterInfo parameter = method.GetParameters().FirstOrDefault();
                // If a void method takes no parameters, Outputs keeps whatever it held before.
                if (parameter != null)
                {
                    Outputs = new List<ColumnSpec> { new ColumnSpec() { Description = StringTable.MethodBindingOutputName(), TargetType = parameter.ParameterType, Caption = StringTable.MethodBindingOutputCaption(), Alignment = Phase2.Pause, Sortable = true } };
                }
            } 
            else
            {
                base.UpdateOutputs(method);
            }
        }
    }
}
