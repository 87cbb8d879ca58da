/*
 * Defines plain data holders that only get and set fields. RecordEventArgs carries a data object,
 * several text fields and a Guid as event arguments. Section, ItemCollection and ChildContainer
 * each own lists of IFilterable entries, and Section also points to a NamedItem parent. ColumnRef,
 * CellRef, HeaderRow and RangeSpec implement IFilterable. Each one maps the interface's Filter
 * property onto one of its own ColumnSpec properties, so code that sees only IFilterable reads and
 * writes that property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Queries;

/// <summary>
/// Event arguments that also implement IRecord. Id starts as Guid.Empty and Data and Owner start as
/// null, while the other strings start from StringTable.Text010().
/// </summary>
public class RecordEventArgs : EventArgs, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object data = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string message = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string detail = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string reason = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid id = Guid.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string code = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string path = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string owner = null;

    public virtual object Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    public virtual string Message
    {
        get
        {
            return message;
        }
        set
        {
            message = value;
        }
    }

    public virtual string Detail
    {
        get
        {
            return detail;
        }
        set
        {
            detail = value;
        }
    }

    public virtual string Reason
    {
        get
        {
            return reason;
        }
        set
        {
            reason = value;
        }
    }

    public virtual Guid Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public virtual string Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }

    public virtual string Path
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

    public virtual string Owner
    {
        get
        {
            return owner;
        }
        set
        {
            owner = value;
        }
    }
}

/// <summary>
/// Rows and Columns start as two separate empty lists. Parent is a plain reference, and no
/// back-link is kept, so setting it does not add this section to anything.
/// </summary>
public class Section : EntityBase, IContainer, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Direction layout = Direction.North;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NamedItem parent = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IFilterable> rows = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IFilterable> columns = new();

    public Direction Layout
    {
        get
        {
            return layout;
        }
        set
        {
            layout = value;
        }
    }

    public NamedItem Parent
    {
        get
        {
            return parent;
        }
        set
        {
            parent = value;
        }
    }

    /// <summary>
    /// The getter hands out the live list and the setter swaps the reference without copying, so
    /// two sections given the same list share every later change.
    /// </summary>
    public List<IFilterable> Rows
    {
        get
        {
            return rows;
        }
        set
        {
            rows = value;
        }
    }

    public List<IFilterable> Columns
    {
        get
        {
            return columns;
        }
        set
        {
            columns = value;
        }
    }
}

/// <summary>
/// Overrides Description from EntityBase with its own field, which starts null, and adds a Key that
/// also starts null. Neither one is checked for uniqueness here.
/// </summary>
public class NamedItem : EntityBase, IContainer, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string description = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string key = null;

    public override string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }

    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }
}

/// <summary>
/// Holds one list of IFilterable items, which, like the other containers' lists, is shared by
/// reference through the property.
/// </summary>
public class ItemCollection : EntityBase, IContainer, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IFilterable> items = new();

    public List<IFilterable> Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }
}

/// <summary>
/// Same shape as ItemCollection, with the list named Children.
/// </summary>
public class ChildContainer : EntityBase, IContainer, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IFilterable> children = new();

    public List<IFilterable> Children
    {
        get
        {
            return children;
        }
        set
        {
            children = value;
        }
    }
}

/// <summary>
/// Implements IFilterable.Filter explicitly as a pass-through to Column. Reading Filter through the
/// interface and reading Column directly return the same ColumnSpec, and setting either one changes
/// both.
/// </summary>
public class ColumnRef : EntityBase, IFilterable, IContainer, IRecord
{
    ColumnSpec IFilterable.Filter { get => Column; set => Column = value; }

    /// <summary>
    /// Index starts at 0 and is not checked against the bounds of any list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int index = 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ColumnSpec column = null;

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public ColumnSpec Column
    {
        get
        {
            return column;
        }
        set
        {
            column = value;
        }
    }
}

/// <summary>
/// Same pattern as ColumnRef with Position and Cell, and Filter maps to Cell.
/// </summary>
public class CellRef : EntityBase, IFilterable, IContainer, IRecord
{
    ColumnSpec IFilterable.Filter { get => Cell; set => Cell = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int position = 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ColumnSpec cell = null;

    public int Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    public ColumnSpec Cell
    {
        get
        {
            return cell;
        }
        set
        {
            cell = value;
        }
    }
}

/// <summary>
/// Has only a Header column, which the explicit Filter property reads and writes.
/// </summary>
public class HeaderRow : EntityBase, IFilterable, IContainer, IRecord
{
    ColumnSpec IFilterable.Filter { get => Header; set => Header = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ColumnSpec header = null;

    public ColumnSpec Header
    {
        get
        {
            return header;
        }
        set
        {
            header = value;
        }
    }
}

/// <summary>
/// Filter maps only to Start, so code that sees a RangeSpec through IFilterable reads and writes
/// Start and never touches End. End is reachable only through the concrete type.
/// </summary>
public class RangeSpec : EntityBase, IFilterable, IContainer, IRecord
{
    ColumnSpec IFilterable.Filter { get => Start; set => Start = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ColumnSpec start = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ColumnSpec end = null;

    public ColumnSpec Start
    {
        get
        {
            return start;
        }
        set
        {
            start = value;
        }
    }

    public ColumnSpec End
    {
        get
        {
            return end;
        }
        set
        {
            end = value;
        }
    }
}
