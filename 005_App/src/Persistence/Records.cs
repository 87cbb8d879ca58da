/*
 * Declares the persistence contracts. IFileRecord describes a file on disk, IStoredItem and its
 * descendants build on ElementCriterion, and ISized, INamedSized and ILinkedList build on
 * IPersisted and IProperties. IIndexed and IOrdered each combine IPlaced with IStoredItem, so they
 * carry Placement, Title, IsEnabled and Tags. Three enums numbered from 0 complete the set.
 */
using System;
using System.Collections.Generic;
using Containers;
using Core;
using DataModel;

namespace Persistence
{
    public interface IFileRecord : IDescribable
    {
        FileKind Kind { get; set; }

        string Name { get; set; }

        /// <summary>
        /// IsReadOnly has three states: true, false, or null when the value is unknown.
        /// </summary>
        bool? IsReadOnly { get; set; }

        System.IO.FileAttributes Attributes { get; set; }

        DateTime Created { get; set; }

        DateTime Modified { get; set; }

        /// <summary>
        /// Size is an int, so it holds at most 2,147,483,647. A larger file length does not fit
        /// without overflow.
        /// </summary>
        int Size { get; set; }

        string Path { get; set; }
    }

    public interface IStoredItem : ElementCriterion, IDescribable
    {
        string Title { get; set; }

        bool IsEnabled { get; set; }

        /// <summary>
        /// Unlike the string HashSet in IProperties, these Tags form an object list that keeps
        /// duplicates and order.
        /// </summary>
        List<object> Tags { get; set; }
    }

    public interface ILabeled : Collection, IDescribable
    {
        string Caption { get; set; }

        string Tooltip { get; set; }

        bool IsVisible { get; set; }
    }

    public interface IPlaced : ElementCriterion, IDescribable
    {
        PlacementKind Placement { get; set; }
    }

    public interface ISized : IPersisted, IProperties, IDescribable
    {
        int Count { get; set; }
    }

    public interface IIndexed : IPlaced, ElementCriterion, IDescribable, IStoredItem
    {
        int Index { get; set; }
    }

    public interface INamedSized : IPersisted, IProperties, IDescribable
    {
        string Label { get; set; }
    }

    /// <summary>
    /// Order and IsAscending are independent settings, so sort direction does not change the stored
    /// Order.
    /// </summary>
    public interface IOrdered : IPlaced, ElementCriterion, IDescribable, IStoredItem
    {
        int Order { get; set; }

        bool IsAscending { get; set; }
    }

    public enum StorageState
    {
        Value0, Value1, Value2, Value3,
    }

    public enum StorageKind
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6,
    }

    public enum PlacementKind
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public interface ILinkedList : IPersisted, IProperties, IDescribable
    {
        List<object> Nodes { get; set; }
    }
}
