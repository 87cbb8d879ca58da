/*
 * Generic family contracts for entries, members, items, batches, records and the groups, pairs and
 * collections that hold them. Each interface adds xb6ac13f9b7a28cc1.hX to the property and
 * description contracts. The interfaces differ in which record contracts they add (iY,
 * INotifyChanged, IPersistable, IConfigurable) and in which geometry type they carry. The generic
 * constraints tie containers to their element types.
 */
using System.Collections.Generic;

namespace App.Families
{
    /// <summary>
    /// The contract places no rule on the range, order or uniqueness of Indices, and the whole list
    /// can be replaced through the setter.
    /// </summary>
    public interface IFamilyMember : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX
    {
        System.Collections.Generic.List<int> Indices
        {
            get;
            set;
        }
    }

    /// <summary>
    /// TEntry and TMember are bound to IFamilyEntry and IFamilyMember, so one closed group type
    /// fixes the element types of both of its lists.
    /// </summary>
    public interface IFamilyGroup<TEntry,TMember> : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX where TEntry : IFamilyEntry where TMember : IFamilyMember
    {
        System.Collections.Generic.List<TEntry> Primaries
        {
            get;
            set;
        }
        System.Collections.Generic.List<TMember> Members
        {
            get;
            set;
        }
    }

    public interface IFamilyLink : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX
    {
        global::Geometry.Group2 Link
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Items add iY and IConfigurable, and they are the element type of both collections and
    /// batches.
    /// </summary>
    public interface IFamilyItem : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.iY, RecordContracts.IConfigurable
    {
        global::Geometry.Curve2 Entry
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Entries implement INotifyChanged where items implement iY, and they carry a point where
    /// items carry a curve.
    /// </summary>
    public interface IFamilyEntry : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.INotifyChanged, RecordContracts.IConfigurable
    {
        global::Geometry.Point2 Detail
        {
            get;
            set;
        }
    }

    /// <summary>
    /// TBatch must be an IFamilyBatch of the same TItem, so Items and the Rows of every batch in
    /// Groups all hold one item type.
    /// </summary>
    public interface IFamilyCollection<TItem,TBatch> : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.IPersistable, RecordContracts.IConfigurable where TItem : IFamilyItem where TBatch : IFamilyBatch<TItem>
    {
        System.Collections.Generic.List<TItem> Items
        {
            get;
            set;
        }
        System.Collections.Generic.List<TBatch> Groups
        {
            get;
            set;
        }
    }

    /// <summary>
    /// First and Second share one entry type, and nothing here requires them to differ.
    /// </summary>
    public interface IFamilyPair<TEntry> : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.iY, RecordContracts.IConfigurable where TEntry : IFamilyEntry
    {
        TEntry First
        {
            get;
            set;
        }
        TEntry Second
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Batches share IPersistable with collections and records, which items and pairs lack.
    /// </summary>
    public interface IFamilyBatch<TItem> : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.IPersistable, RecordContracts.IConfigurable where TItem : IFamilyItem
    {
        System.Collections.Generic.List<TItem> Rows
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Record and IFamilyItem.Entry are the only Curve2 members here, and a record adds
    /// IPersistable in place of iY.
    /// </summary>
    public interface IFamilyRecord : Core.IProperties, Core.IDescribable, xb6ac13f9b7a28cc1.hX, RecordContracts.IPersistable, RecordContracts.IConfigurable
    {
        global::Geometry.Curve2 Record
        {
            get;
            set;
        }
    }
}
