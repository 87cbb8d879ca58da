/*
 * Holds two compute nodes, each publishing a fixed sequence of reflection members; their icon, id,
 * name, namespace, signature and priority are set from resource tables. MethodBaseAction binds the
 * constructors from DiffExtensions.GetSubclassConstructors. MemberInfoAction binds
 * GetCandidateTypes followed by GetSortedReturningMethods as one MemberInfo list. Both bind once,
 * in the constructor, so each sequence reflects what those calls return when the node is created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ComputeNodes;
using ObjectDiffing;
using Properties;
using Resources;

namespace App.Actions
{
    public class MethodBaseAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; } = ImageResources.Bitmap01;
        public override Guid NodeId { get; protected set; } = new Guid(StringTable.MethodBaseActionId());
        public override string Name { get; protected set; } = StringTable.MethodBaseActionName();
        public override string Namespace { get; protected set; } = StringTable.ActionsNamespace();
        public override string Signature { get; protected set; } = StringTable.MethodBaseActionSignature();
        public override int Priority { get; protected set; } = 2;

        public MethodBaseAction()
        {
            BindSequence<MethodBase>(DiffExtensions.GetSubclassConstructors());
        }
    }

    public class MemberInfoAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; } = ImageResources.Bitmap43;
        public override Guid NodeId { get; protected set; } = new Guid(StringTable.MemberInfoActionId());
        public override string Name { get; protected set; } = StringTable.MemberInfoActionName();
        public override string Namespace { get; protected set; } = StringTable.ActionsNamespace();
        public override string Signature { get; protected set; } = StringTable.MemberInfoActionSignature();
        public override int Priority { get; protected set; } = 2;

        public MemberInfoAction()
        {
            var methods = new List<MemberInfo>();
            // The candidate members are added before the sorted methods, so the bound sequence
            // lists all of them ahead of the methods.
            methods.AddRange(DiffExtensions.GetCandidateTypes());
            methods.AddRange(DiffExtensions.GetSortedReturningMethods());

            BindSequence<MemberInfo>(methods);
        }
    }
}
