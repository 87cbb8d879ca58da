/*
 * Node that lets the user pick one member of a chosen enum type and emits it as an Enum value. The
 * chosen type sits in the inherited Target through EnumType. UpdateIdentity then refills Items
 * with that enum's values and takes the node's Name and Signature from the type. GetItemNames
 * produces the matching display labels in the same order, and the single int input gives a menu
 * position within that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Queries;
using AppResources;
using ComputeNodes;
using Diagnostics;
using ObjectDiffing;
using Reflection.Documentation;
using Resources;
using Properties;
using StringTable = AppResources.StringTable;

namespace App.Actions
{
    #region link components
    public class EnumItem : SelectableList
    {

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }
        public override string Name { get; protected set; }
        public override string Signature { get; protected set; }
        /// <summary>
        /// redirect to generic value datatype
        /// </summary>
        public Type EnumType { get => Target as Type; protected set => Target = value; }

        public EnumItem() : base()
        {
            Icon = ImageResources.Bitmap11;
            NodeId = new Guid(StringTable.EnumItemId());
            Namespace = StringTable.ActionsNamespace();
            Name = StringTable.EnumItemName();
            Signature = StringTable.EnumItemSignature();
            // Any public type is offered here, though UpdateIdentity only fills the list for enum types,
            // since Enum.GetValues throws for others.
            this.BindSequence<Type>(DiffExtensions.GetPublicTypes());

            Inputs =
                new List<ColumnSpec>()
            {
                new ColumnSpec() { TargetType = typeof(int), Alignment = Phase2.Stop, Description = StringTable.MenuPosition(), Caption = StringTable.EnumItemMenuPositionCaption() },

            };

            Outputs =
                new List<ColumnSpec>
            {
                new ColumnSpec() { TargetType = typeof(Enum), Alignment = Phase2.Pause, Description = StringTable.EnumOutput(), Caption = StringTable.EnumItemOutputCaption() },

            };

        }

        /// <summary>
        /// the values are syncronised if this is called
        /// </summary>
        protected override void UpdateIdentity()
        {
            // For a null or non-enum type nothing changes, so Items, Name and Signature keep their
            // earlier values.
            if (EnumType != null && EnumType.IsEnum)
            {
                // Enum.GetValues returns members sorted by their underlying value, not in
                // declaration order; each value is boxed to object to match the list type of
                // Items.
                Items = Enum.GetValues(EnumType).Cast<object>().ToList();
                Name = EnumType.Name;
                Signature = ReflectionHelpers.GetTypeDocumentation(EnumType);
            }

        }

        public override List<string> GetItemNames()
        {
            // Uses the same GetValues order as UpdateIdentity, so label i lines up with Items[i];
            // a non-enum type yields an empty list.
            if (EnumType != null && EnumType.IsEnum)
                return Enum.GetValues(EnumType).OfType<Enum>().Select(i => MemberExtensions.ToEnumDisplayName(i, false)).ToList();
            else
                return new List<string>();
        }
    }
    #endregion
}
