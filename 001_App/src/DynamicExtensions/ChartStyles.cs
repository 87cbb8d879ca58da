/*
 * Maps raw values onto chart coordinates or category values, and declares the plain style and data
 * records that charts are built from. InvokeDynamic chooses Evaluate for scale options,
 * EvaluateIndexed for label sets and EvaluateDefault for anything else. Evaluate always ends in
 * ScaleValue for linear interpolation, and EvaluateIndexed does too when its values form a numeric
 * pair. The model classes are property bags with defaults, and several expose one field under two
 * names through explicit interface members such as ITinted.Tint or IPalette.PriceColors, so writes
 * through either name reach the same storage. Explicit conversions build SeriesCollection,
 * PointStyle and MarkerStyle from geometry or a colour.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

#pragma warning disable CS0168, CS8632, CS0219, CS0162

namespace DynamicExtensions
{
    public static class DynamicInvoker
    {
        /// <summary>
        /// Tüm ölçekleme işlerini yapan extension
        /// </summary>
        public static object InvokeDynamic(this App.Contracts.IDisplayable options, object value)
        {
            // Type patterns never match null, so a null options falls through to the default
            // branch and yields null. ScaleOptions is tested first, so an object that is both
            // kinds is scaled linearly.
            switch (options)
            {
                case App.Contracts.ScaleOptions scaleOptions:
                    return Evaluate(scaleOptions, value);
                case App.Contracts.LabelSet labelSet:
                    return EvaluateIndexed(labelSet, value);
                default:
                    return EvaluateDefault(options, value);
            }
        }

        /// <summary>
        /// Ölçeklemenin lineer hali
        /// </summary>
        public static object Evaluate(this App.Contracts.ScaleOptions options, object value)
        {
            // An extension method can be called on a null receiver, so null is checked here; the
            // message is logged and null is returned instead of throwing.
            if (options == null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullScaleOptionsText());
                return null;
            }
            return ScaleValue(options.XRange, options.YRange, Convert.ToDouble(value));
        }

        /// <summary>
        /// Kategoriler arası ölçekleme
        /// </summary>
        public static object EvaluateIndexed(this App.Contracts.LabelSet labels, object value)
        {
            if (labels == null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullLabelSetText());
                return null;
            }
            // The value must be non-null because ToString is called on it; it is matched as text
            // against Labels, and with duplicate labels the first position wins.
            var indexValue = labels.Labels.IndexOf(value.ToString());
            // An unknown label, including any value when Labels is empty, gives null.
            if(indexValue == -1) return null;
            // When Values holds exactly two numeric entries, they are the ends of a continuous
            // range and the label position is interpolated between them; any other shape of Values
            // is used as a lookup list.
            if (labels.Values.All(item => ChartSvgExport.ChartExtensions.IsNumeric(item)) && labels.Values.Count == 2)
            {
                // The source interval runs from 0 to the label count, not to count minus one. With
                // 4 labels and Values 10 and 20, index 2 gives 15 and the last label, index 3,
                // gives 17.5.
                return ScaleValue(new Analytics.Interval(0,labels.Labels.Count),
                    new Analytics.Interval(Convert.ToDouble(labels.Values[0]),Convert.ToDouble(labels.Values[1])),
                    indexValue);
            }
            else
            {
                // Positions past the end of Values wrap around: with 3 values, label index 4
                // becomes 4 % 3 = 1 and returns Values[1]. The entry is returned as stored,
                // without conversion.
                if(indexValue > labels.Values.Count - 1) indexValue %= labels.Values.Count;
                return labels.Values[indexValue];
            }
        }

        /// <summary>
        /// Fallback for displayables that are neither scale options nor label sets; it ignores both
        /// arguments and always returns null.
        /// </summary>
        public static object EvaluateDefault(this App.Contracts.IDisplayable options, object value)
        {
            return null;
        }

        /// <summary>
        /// source.Low is subtracted before the value is divided by the source span. Example:
        /// source 0 to 4, target 10 to 20, value 2 gives 2 / 4 * 10
        /// + 10 = 15. A zero source span gives Infinity or NaN rather than an exception, because
        /// the arithmetic is double.
        /// </summary>
        private static double ScaleValue(Analytics.Interval source, Analytics.Interval target, double value)
        {
            // Values outside the source interval are not clamped: value 6 with source 0 to 4 and
            // target 10 to 20 gives 25. A target whose High is below its Low maps in descending
            // order, so target 20 to 10 with value 1 gives 17.5.
            var sourceSpan = source.High - source.Low;
            var targetSpan = target.High - target.Low;
            var scaled = ((((value - source.Low) / sourceSpan) * targetSpan) + target.Low);
            return scaled;
        }
    }
}

namespace ChartModel
{
    /// <summary>
    /// Record carrying a single colour; Tint is default(Color), which is Color.Empty, until
    /// assigned.
    /// </summary>
    public class ColoredItem : App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        public System.Drawing.Color Tint
        {
            get => tint;
            set => tint = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color tint;
    }

    /// <summary>
    /// Price-to-colour lookup in a SortedDictionary, so keys are enumerated in ascending decimal
    /// order and each key holds one colour.
    /// </summary>
    public class TickColorMap : App.Contracts3.EntityBase, IPalette, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// IPalette.PriceColors reads and writes ColorMap itself, so replacing the dictionary
        /// through either name replaces it for both.
        /// </summary>
        SortedDictionary<decimal, System.Drawing.Color> IPalette.PriceColors { get => ColorMap; set => ColorMap = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SortedDictionary<decimal,System.Drawing.Color> colorMap = new SortedDictionary<decimal,System.Drawing.Color>();

        public virtual SortedDictionary<decimal,System.Drawing.Color> ColorMap
        {
            get => colorMap;
            set => colorMap = value;
        }
    }

    /// <summary>
    /// Same storage scheme as TickColorMap; ColorMap, Colors and IPalette.PriceColors are three
    /// names for the one colorMap field.
    /// </summary>
    public class SecondaryColorMap : App.Contracts3.EntityBase, IPalette, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        SortedDictionary<decimal, System.Drawing.Color> IPalette.PriceColors { get => ColorMap; set => ColorMap = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SortedDictionary<decimal, System.Drawing.Color> colorMap = new SortedDictionary<decimal, System.Drawing.Color>();

        public virtual SortedDictionary<decimal, System.Drawing.Color> ColorMap
        {
            get => colorMap;
            set => colorMap = value;
        }

        public virtual SortedDictionary<decimal, System.Drawing.Color> Colors { get => ColorMap; set => ColorMap = value; }
    }

    /// <summary>
    /// ITinted.Tint maps to LineColor, so code that sets a tint through the interface changes the
    /// line colour.
    /// </summary>
    public class LineStyle : ITinted, App.Contracts3.IRecord
    {
        System.Drawing.Color ITinted.Tint { get => LineColor; set => LineColor = value; }
        public virtual Geometry.Curve2 Data
        {
            get => data;
            set => data = value;
        }

        public virtual System.Drawing.Color LineColor
        {
            get => lineColor;
            set => lineColor = value;
        }

        public virtual int Width
        {
            get => width;
            set => width = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Curve2 data;

        /// <summary>
        /// The default colour has alpha 80 of 255, so a new line starts partly transparent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Drawing.Color lineColor = System.Drawing.Color.FromArgb(80, 255, 0x29, 0x69);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int width = 1;
    }

    /// <summary>
    /// Fill style for a geometry component; ITinted.Tint maps to FillColor. MarkerOptions starts
    /// null, so a MarkerStyle must be assigned, for example through its explicit conversion from a
    /// colour, before it is read.
    /// </summary>
    public class SeriesStyle : ITinted, App.Contracts3.IRecord
    {
        System.Drawing.Color ITinted.Tint { get => FillColor; set => FillColor = value; }
        public virtual Geometry.Component Data
        {
            get => data;
            set => data = value;
        }

        public virtual System.Drawing.Color FillColor
        {
            get => fillColor;
            set => fillColor = value;
        }

        public virtual MarkerStyle MarkerOptions
        {
            get => markerOptions;
            set => markerOptions = value;
        }

        public virtual int Order
        {
            get => order;
            set => order = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Component data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Drawing.Color fillColor = System.Drawing.Color.FromArgb(80, 255, 0x29, 0x69);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MarkerStyle markerOptions = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int order = 1;
    }

    /// <summary>
    /// Holds a list of styled points together with a list of index ranges; both lists start empty
    /// rather than null.
    /// </summary>
    public class SeriesCollection : Geometry.Component, App.Contracts3.IRecord, App.Contracts3.Attribute2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PointStyle> points = new List<PointStyle>();

        public virtual List<PointStyle> Points
        {
            get => points;
            set => points = value;
        }

        public virtual List<Geometry.IndexRange> Series
        {
            get => series;
            set => series = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.IndexRange> series = new List<Geometry.IndexRange>();

        /// <summary>
        /// Series takes the Ranges object from source, while Points is a new list built by applying
        /// the explicit PointStyle conversion to each position, so each point gets the default
        /// PointStyle colour. A null source throws when Ranges is read.
        /// </summary>
        public static explicit operator SeriesCollection(Geometry.PointIndexSet source)
        {
            return new SeriesCollection()
            {
                Series = source.Ranges,
                Points = source.Positions.Select(point => (PointStyle)point).ToList()
            };
        }
    }

    /// <summary>
    /// Minimum and Maximum both start at 1.0, so an untouched axis has a zero-width range until
    /// they are set.
    /// </summary>
    public class AxisSettings : App.Contracts3.EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToggleOptions axisData = new ToggleOptions();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minimum = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maximum = 1.0;

        /// <summary>
        /// The default title is read from the string table each time an instance is constructed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title = Resources.StringTable.DefaultAxisTitleText();

        public virtual ToggleOptions AxisData
        {
            get => axisData;
            set => axisData = value;
        }

        public virtual double Minimum
        {
            get => minimum;
            set => minimum = value;
        }

        public virtual double Maximum
        {
            get => maximum;
            set => maximum = value;
        }

        public virtual string Title
        {
            get => title;
            set => title = value;
        }

    }

    /// <summary>
    /// ITinted.Tint maps to PointColor. The default colour is fully opaque with alpha 255, unlike
    /// the alpha-80 defaults of the line, series and label styles.
    /// </summary>
    public class PointStyle : Geometry.Component, App.Contracts3.IRecord, Records4.IComponent, Records4.IDescribable, ITinted
    {
        System.Drawing.Color ITinted.Tint { get => PointColor; set => PointColor = value; }
        public virtual Geometry.Vector3D Point
        {
            get => point;
            set => point = value;
        }

        public virtual System.Drawing.Color PointColor
        {
            get => pointColor;
            set => pointColor = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Vector3D point = new Geometry.Vector3D();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Drawing.Color pointColor = System.Drawing.Color.FromArgb(255, 250, 0x22, 0x4A);

        /// <summary>
        /// Only Point is set; PointColor keeps its default.
        /// </summary>
        public static explicit operator PointStyle(Geometry.Vector3D source)
        {
            return new PointStyle()
            {
                Point = source,
            };
        }
    }

    /// <summary>
    /// ITinted.Tint maps to BackColor, not to a text colour. Scale starts at 1.0, and Text and
    /// FontName start from the string table.
    /// </summary>
    public class LabelStyle : ITinted, App.Contracts3.IRecord
    {
        System.Drawing.Color ITinted.Tint { get => BackColor; set => BackColor = value; }
        public virtual string Text
        {
            get => text;
            set => text = value;
        }

        public virtual Mechanics.Frame2 Font
        {
            get => font;
            set => font = value;
        }

        public virtual double Scale
        {
            get => scale;
            set => scale = value;
        }

        public virtual string FontName
        {
            get => fontName;
            set => fontName = value;
        }

        public virtual System.Drawing.Color BackColor
        {
            get => backColor;
            set => backColor = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string text = Resources.StringTable.Text010();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Mechanics.Frame2 font = new Mechanics.Frame2();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fontName = Resources.StringTable.DefaultFontNameText();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color backColor = Color.FromArgb(80, 255, 0x29, 0x69);
    }

    /// <summary>
    /// Visible and Hidden are separate fields; nothing here keeps one the negation of the other.
    /// </summary>
    public class ToggleOptions : App.Contracts3.EntityBase
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool enabled = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double ratio = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool visible = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool locked = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool hidden = false;

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public virtual double Ratio
        {
            get => ratio;
            set => ratio = value;
        }

        public virtual bool Visible
        {
            get => visible;
            set => visible = value;
        }

        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        public virtual bool Locked
        {
            get => locked;
            set => locked = value;
        }

        public virtual bool Hidden
        {
            get => hidden;
            set => hidden = value;
        }
    }

    /// <summary>
    /// Overrides the base Description with its own backing field; Description9 is a separate string
    /// with the same default.
    /// </summary>
    public class MarkerStyle : App.Contracts3.EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();

        public override string Description
        {
            get => description;
            set => description = value;
        }

        public virtual Color PrimaryColor
        {
            get => primaryColor;
            set => primaryColor = value;
        }

        public virtual Color SecondaryColor
        {
            get => secondaryColor;
            set => secondaryColor = value;
        }

        public virtual Color HighlightColor
        {
            get => highlightColor;
            set => highlightColor = value;
        }

        public virtual Color ShadowColor
        {
            get => shadowColor;
            set => shadowColor = value;
        }

        public virtual double Offset
        {
            get => offset;
            set => offset = value;
        }

        public virtual double Size
        {
            get => size;
            set => size = value;
        }

        public virtual string Description9
        {
            get => description9;
            set => description9 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color primaryColor = Color.FromArgb(255, 255, 0x29, 0x69);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color secondaryColor = Color.Gray;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color highlightColor = Color.White;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color shadowColor = Color.FromArgb(255, 0x4D, 0x0C, 0x20);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offset = 0.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double size = 0.5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description9 = Resources.StringTable.Text010();

        /// <summary>
        /// Builds a marker from one colour: the colour becomes PrimaryColor, highlight and
        /// secondary are fixed to white and gray, and Size is set to 0.5. Description and
        /// Description9 keep their defaults.
        /// </summary>
        public static explicit operator MarkerStyle(System.Drawing.Color color)
        {
            // ShadowColor keeps the alpha and scales each RGB channel by 0.3, and Convert.ToInt32
            // rounds half to even, so R 200 gives 60 and R 255 gives 76.5, stored as 76. Offset
            // grows as the colour gets more transparent: alpha 255 gives 0, alpha 80 gives 175 /
            // 255, about 0.686, and alpha 0 gives 1. The 255d literal makes the division
            // floating-point.
            return new MarkerStyle()
            {
                PrimaryColor = color,
                ShadowColor = Color.FromArgb(color.A, Convert.ToInt32(Convert.ToDouble(color.R) * 0.3), Convert.ToInt32(Convert.ToDouble(color.G) * 0.3), Convert.ToInt32(Convert.ToDouble(color.B) * 0.3)),
                HighlightColor = Color.White,
                SecondaryColor = Color.Gray,
                Offset = (255 - color.A) / 255d,
                Size = 0.5,

            };
        }
    }

    /// <summary>
    /// Holds group items and a bounding box; both start as new empty instances.
    /// </summary>
    public class GroupCollection : App.Contracts3.EntityBase
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<GroupItem2> items = new List<GroupItem2>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.BoundingBox groupData = new Geometry.BoundingBox();

        public virtual List<GroupItem2> Items
        {
            get => items;
            set => items = value;
        }

        public virtual Geometry.BoundingBox GroupData
        {
            get => groupData;
            set => groupData = value;
        }
    }

    /// <summary>
    /// Members starts null, unlike the other lists in this file, so it must be assigned before
    /// items are added. Settings starts as a default RangeSettings.
    /// </summary>
    public class GroupItem2 : App.Contracts3.EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Component> members = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RangeSettings settings = new RangeSettings();

        public virtual List<Geometry.Component> Members
        {
            get => members;
            set => members = value;
        }

        public virtual RangeSettings Settings
        {
            get => settings;
            set => settings = value;
        }
    }

    /// <summary>
    /// Start, Step and End all default to 1.0, and Values starts with a single 0 entry rather than
    /// empty; Format and Separator come from the string table.
    /// </summary>
    public class RangeSettings : App.Contracts3.EntityBase
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double start = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string format = Resources.StringTable.DefaultRangeFormatText();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string separator = Resources.StringTable.DefaultRangeSeparatorText();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double step = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double end = 1.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> values = new List<double>() { 0 };

        public virtual double Start
        {
            get => start;
            set => start = value;
        }

        public virtual string Format
        {
            get => format;
            set => format = value;
        }

        public virtual string Separator
        {
            get => separator;
            set => separator = value;
        }

        public virtual double Step
        {
            get => step;
            set => step = value;
        }

        public virtual double End
        {
            get => end;
            set => end = value;
        }

        public virtual List<double> Values
        {
            get => values;
            set => values = value;
        }
    }
}
