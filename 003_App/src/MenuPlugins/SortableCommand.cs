/*
 * Backs the base icon, id, sort order and category properties for a sortable command with private
 * fields that only the protected setters or this class can assign.
 */
using System;
using System.Drawing;
using Ui.Binding;

namespace MenuPlugins
{
    public partial class SortableCommand : ComponentBase
    {
        private Guid id;
        private int order;
        private string category;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override int Order { get => order; protected set => order = value; }
        public override string Category { get => category; protected set => category = value; }
    }
}
