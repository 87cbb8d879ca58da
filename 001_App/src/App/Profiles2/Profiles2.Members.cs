// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). Every member here has such a property.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using App.Models3;
using App.Settings2;
using Geometry;

namespace App.Profiles2
{
    public partial class RangeRecord
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Samples; set => Samples = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsLocked; set => IsLocked = value; }
    }

    public partial class BoundedCell
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Points; set => Points = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Alignment2; set => Alignment2 = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsClosed; set => IsClosed = value; }
    }

    public partial class KeyedCell
    {
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsReady; set => IsReady = value; }
    }

    public partial class KeyedBinding
    {
        EntityList<IFilled> global::App.Profiles2.ISeriesHolder<IFilled>.Series { get => Entries; set => Entries = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsReady; set => IsReady = value; }
    }

    public partial class Sequence
    {
        EntityList<EntityBase> global::App.Profiles2.ISeriesHolder<EntityBase>.Series { get => Children; set => Children = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsVisible; set => IsVisible = value; }
    }

    public partial class Label2
    {
        int global::App.Profiles2.ICounted.Count { get => Index; set => Index = value; }
    }

    public partial class Series
    {
        int global::App.Profiles2.ICounted.Count { get => Rank; set => Rank = value; }
    }

    public partial class ValueRecord
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Values; set => Values = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Kind; set => Kind = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsVisible; set => IsVisible = value; }
    }

    public partial class RangeCell
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Entries; set => Entries = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsActive; set => IsActive = value; }
    }

    public partial class ValueCell
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Label; set => Label = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class SecondaryChannel
    {
        EntityList<Route> global::App.Profiles2.ISeriesHolder<Route>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Header; set => Header = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class PrimaryChannel
    {
        EntityList<Route> global::App.Profiles2.ISeriesHolder<Route>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Header; set => Header = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class TertiaryChannel
    {
        EntityList<Route> global::App.Profiles2.ISeriesHolder<Route>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Header; set => Header = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class QuaternaryChannel
    {
        EntityList<Route> global::App.Profiles2.ISeriesHolder<Route>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Header; set => Header = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class PointSetFour
    {
        EntityList<DataRecord> global::App.Profiles2.ISeriesHolder<DataRecord>.Series { get => Records; set => Records = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Owner; set => Owner = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Status; set => Status = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsSelected; set => IsSelected = value; }
    }

    public partial class PointSetOne
    {
        EntityList<IFilled> global::App.Profiles2.ISeriesHolder<IFilled>.Series { get => Items; set => Items = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Source; set => Source = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Kind; set => Kind = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsActive; set => IsActive = value; }
    }

    public partial class PointSetThree
    {
        EntityList<IFilled> global::App.Profiles2.ISeriesHolder<IFilled>.Series { get => Values; set => Values = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Primary; set => Primary = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Mode; set => Mode = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsLocked; set => IsLocked = value; }
    }

    public partial class PointSetTwo
    {
        EntityList<IFilled> global::App.Profiles2.ISeriesHolder<IFilled>.Series { get => Entries; set => Entries = value; }
        Label2 global::App.Profiles2.IDirected.Direction { get => Reference; set => Reference = value; }
        Direction global::App.Profiles2.IDirected.Alignment { get => Category; set => Category = value; }
        bool global::App.Profiles2.IDirected.Visible { get => IsVisible; set => IsVisible = value; }
    }
}
