/*
 * Two identical path records, PathItem and PathEntry, each keeping a folder in Directory, a last
 * path part in Description and a list of children. Their explicit interface members map
 * INamed.Name5 to Directory and IObjectList.Entries to Children. Code written against those
 * interfaces, such as path resolution through Name5, therefore reads and writes these same
 * properties.
 */
using System.Collections.Generic;
using System.IO;
using App.Contracts3;
using Resources;

namespace App.FileModel
{
    public class PathItem : EntityBase, IPathItem, IHasDescription, IEntity, IRecord, INamed, IObjectList
    {
        public virtual string Directory { get; set; }
    
        public override string Description { get; set; }
        
        public virtual List<object> Children { get; set; } = new List<object>();
        string INamed.Name5 { get => Directory; set => Directory = value; }
        List<object> IObjectList.Entries { get => Children; set => Children = value; }
        
        /// <summary>
        /// Null parts become StringTable.Text010() because Path.Combine throws on null, and a
        /// rooted Description is returned alone.
        /// </summary>
        public override string ToString() => Path.Combine(Directory ?? StringTable.Text010(), Description ?? StringTable.Text010());

    }
    public class PathEntry : EntityBase, IPathEntry, IHasDescription, IEntity, IRecord, INamed, IObjectList
    {
        public virtual string Directory { get; set; }
    
        public override string Description { get; set; }
        
        public virtual List<object> Children { get; set; } = new List<object>();
        string INamed.Name5 { get => Directory; set => Directory = value; }
        List<object> IObjectList.Entries { get => Children; set => Children = value; }

        public override string ToString() => Path.Combine(Directory ?? StringTable.Text010(), Description ?? StringTable.Text010());

    }
}
