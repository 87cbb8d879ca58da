namespace App.Results
{
using global::Geometry; // inside namespace App.Results a plain "Geometry" is App.Geometry
using global::Model.Nodes; // a plain "Model" is App.Model here
using App.Contracts3;
using App.Model.Basic;
using Storage;
using Records4;
using System.Collections.Generic;

    public class ResultItem :
        EntityBase,
        IComponent,
        IDescribable,
        IRecord,
        ICursored,
        IEntity,
        IStorable
    {
        /// <summary>
        /// Source starts null; Rank defaults to -1 until assigned.
        /// </summary>
        public virtual Vector3D Source { get; set; } = null;

        // ICursored's cursor is the item's point.
        Vector3D ICursored.Cursor { get => Source; set => Source = value; }

        public virtual int Rank { get; set; } = -1;

        public virtual List<ItemGroup> Details { get; set; } = new List<ItemGroup>();

        /// <summary>
        /// Explicit conversion builds an item from a point alone, leaving Rank at -1 and Details
        /// empty.
        /// </summary>
        public static explicit operator ResultItem(Vector3D source)
        {
            return new ResultItem(){Source = source};
        }
    }
}
