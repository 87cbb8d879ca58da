/*
 * Defines a dynamic node whose icon, id, name, namespace and signature come from resources and
 * StringTable. Its candidate methods are the factory methods from DiffExtensions. It uses the same
 * binding mechanism as MethodBindingField, but with a different method set.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Autodesk.Revit.DB;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using Properties;
using ObjectDiffing;
using Resources;

namespace App.Actions
{
    public partial class ReferenceField : NodeBase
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
        /// The namespace text is the same one MethodBindingField uses, so both nodes share a
        /// namespace.
        /// </summary>
        public ReferenceField()
        {
            Icon = ImageResources.Bitmap41;
            NodeId = new Guid(StringTable.ReferenceNodeId());
            Name = StringTable.GetCachedText473();
            Namespace = StringTable.DynamicNamespaceText();
            Signature = StringTable.ReferenceSignature();
            // Binds the factory methods as candidates. The base class selects and runs one of
            // them.
            this.BindSequence<System.Reflection.MethodBase>(DiffExtensions.GetFactoryMethods());
        }
    }
}
