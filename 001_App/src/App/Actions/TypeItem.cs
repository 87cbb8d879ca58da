/*
 * Node that holds a chosen Type in its inherited Target and emits it through one Type output, with
 * no inputs. SetTarget stores the type and optionally records it in origin. It then refreshes
 * Signature from the type's documentation and, when asked, raises OnChanged with the node's Name
 * and Signature. Run returns the stored type.
 */
using System;
using System.Collections.Generic;
using App.Queries;
using AppResources;
using ComputeNodes;
using ObjectDiffing;
using Reflection.Documentation;
using Resources;
using Properties;
using StringTable = AppResources.StringTable;

namespace App.Actions
{
    #region link components
    public class TypeItem : NodeBase
    {

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }
        public override string Name { get; protected set; }
        public override string Signature { get; protected set; }
        public Type ValueType { get => Target as Type; protected set => Target = value; }

        public TypeItem() : base()
        {
            Icon = ImageResources.Bitmap46;
            NodeId = new Guid(StringTable.TypeItemId());
            Namespace = StringTable.ActionsNamespace();
            Name = StringTable.TypeItemName();
            Signature = StringTable.TypeItemSignature();
            this.BindSequence<Type>(DiffExtensions.GetPrimitiveAndCandidateTypes());
            

            Inputs = new List<ColumnSpec>();

              Outputs =
                new List<ColumnSpec>()
            {
                new ColumnSpec() { TargetType = typeof(Type), Alignment = Phase2.Pause, Description = StringTable.TypeOutput(), Caption = StringTable.TypeItemOutputCaption(), Sortable = true },
            };

        }



        public override void SetTarget(object pValue, bool inform = true, bool setGlobalValue = true)
        {
            // With setGlobalValue false, only this node's Target changes, and origin keeps its
            // previous value.
            if (setGlobalValue)
                this.origin = pValue;


            // A value that is not a Type becomes null here, and the explicit cast below then
            // throws InvalidCastException.
            this.Target = pValue as Type;
            this.Signature = ReflectionHelpers.GetTypeDocumentation((Type)pValue);


            if (inform)
            {
                // Signature was already refreshed above, so the event carries the new
                // documentation text as its key.
                this.OnChanged(new Section() { Layout = Direction.South, Parent = new NamedItem() { Description = this.Name, Key = this.Signature } });
            }
        }

        public override object Run(List<object> parent)
        {
            return ValueType;
        }


        public override void ShowContextMenu(object menu)
        {
            // With no input source the menu is left untouched; dynamic dispatch chooses the Attach
            // overload by the menu's runtime type.
            if (inputSource != null)
                inputSource.Attach((dynamic)menu);
        }

    }
    #endregion

}
