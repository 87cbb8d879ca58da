/*
 * Node whose selectable values are reflection members: the instantiable types come first, followed
 * by the command methods, and the two are bound together as one MemberInfo sequence.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AppResources;
using ComputeNodes;
using ObjectDiffing;
using Resources;
using Properties;
using StringTable = AppResources.StringTable;

namespace App.Actions
{
    #region link components
    public class MemberListItem : NodeBase
    {

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Name { get; protected set; }
        public override string Namespace { get; protected set; }
        public override string Signature { get; protected set; }
        public override bool AllowCoercion { get; protected set; }
        public MemberListItem() : base()
        {
            Icon = ImageResources.Bitmap26; 
            NodeId = new Guid(StringTable.MemberListItemId()); 
            Name = StringTable.Text173();
            Namespace = StringTable.ActionsNamespace();
            Signature = StringTable.MemberListItemSignature();
            AllowCoercion = false;


            // Both Type and MethodInfo derive from MemberInfo, which lets the two lists share one
            // sequence; the types precede the methods in the bound list.
            List<MemberInfo> info = new List<MemberInfo>();
            info.AddRange(DiffExtensions.GetInstantiableTypes());
            info.AddRange(DiffExtensions.GetCommandMethods());

            this.BindSequence<MemberInfo>(info);
        }
    }
    #endregion

}
