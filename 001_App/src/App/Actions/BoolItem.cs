/*
 * Node holding a single boolean flag in its inherited Target slot and emitting it unchanged
 * through one bool output column. The constructor seeds Target with false before anything reads
 * Selected. Run ignores its argument and returns the current value, so the output changes only
 * when Target is changed from outside.
 */
using System;
using System.Collections.Generic;
using App.Queries;
using AppResources;
using ComputeNodes;
using Resources;
using Properties;
using StringTable = AppResources.StringTable;

namespace App.Actions
{
    #region link components
    public class BoolItem : NodeBase
    {

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }
        public override string Name { get; protected set; }
        public override string Signature { get; protected set; }
        /// <summary>
        /// Unboxing cast: Target must hold a bool, otherwise reading Selected throws
        /// InvalidCastException.
        /// </summary>
        public bool Selected { get => (bool)Target; protected set => Target = value; }
        public BoolItem()
        {
            Icon = ImageResources.Bitmap22;
            NodeId = new Guid(StringTable.BoolItemId());
            Namespace = StringTable.BoolItemNamespace();
            Name = StringTable.Text010();
            Signature = StringTable.Text010();
            Target = false;

            Outputs =
            new List<ColumnSpec>()
            {
                new ColumnSpec() { TargetType = typeof(bool), Alignment = Phase2.Pause, Description = Name, Caption = Signature, Sortable = true },

            };
        }

        public override object Run(List<object> parent)
        {
            return Selected;
        }

    }
    #endregion

}
