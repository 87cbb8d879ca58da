/*
 * Runs a bound method through the base class. The first output column is retyped to the actual
 * runtime type of each non-null result, and the output setters are rebuilt only when that type
 * changes. A static helper reads a value at a path through Cloner.GetValue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using Properties;
using Resources;

namespace App.Actions
{
    /// <summary>
    /// Get a value from a supported object.
    /// </summary>
    public partial class TypedResultField : NodeBase
    {
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int priority;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameSpace;

        public override Guid NodeId
        {
            get { return this.nodeId; }
            protected set { this.nodeId = value; }
        }

        public override int Priority
        {
            get { return this.priority; }
            protected set { this.priority = value; }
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

        public override Bitmap Icon
        {
            get { return this.icon; }
            protected set { this.icon = value; }
        }
        #endregion

        public override object Run(List<object> arguments)
        {
            // A null result, or a node with no outputs, leaves the output type as it was.
            object result = base.Run(arguments);
            if (result != null && Outputs.Count > 0)
            {
                var resultType = result.GetType();
                // For example, an output declared as object with a string result becomes string,
                // and its setters are rebuilt. A later string result causes no rebuild.
                if (Outputs[0].TargetType != resultType)
                {
                    Outputs[0].TargetType = resultType;
                    // Rebuilding after retyping keeps the setters in step with the new output
                    // type.
                    RebuildOutputSetters();
                }
            }
            return result;
        }

        /// <summary>
        /// Static and not called by Run. It delegates directly to Cloner.GetValue.
        /// </summary>
        public static object ResolveValue(object source, string path)
        {
            return Cloner.GetValue(source, path);
        }
    }
}
