/*
 * Holds the data objects for charts: styles for lines, markers, labels, text and grids, point and
 * colour-stop series, plot layout with panels and axes, and the two axis kinds that the
 * Interpolate methods read. Nearly every member is a virtual property over a private field whose
 * default is set by an initializer, so a new instance is usable without further setup except where
 * a field starts null. Three explicit conversions build objects from other types: Mesh2 becomes a
 * PointSeries, Point2 becomes a PointItem, and a Color becomes a LabelStyle with derived shadow
 * and transparency. ChartConfig owns a ChartCanvas, which owns PlotMargins; PlotArea owns a list
 * of Panel2, each with its own AxisOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;

namespace Charts.Models
{
    /// <summary>
    /// Wraps one colour with no initializer, so Color starts at the default Color value until it is
    /// set.
    /// </summary>
    public class ColorItem : AttributeInfo, IValued
    {
        private System.Drawing.Color color;
        public System.Drawing.Color Color
        { get => color; set => color = value; }
    }
    /// <summary>
    /// Stops is a SortedDictionary, so enumeration runs in ascending key order; Add with an
    /// existing key throws, while indexer assignment overwrites it.
    /// </summary>
    public class ColorStopSet : EntityBase, Unit, IResettable, IValued
    {
        public virtual SortedDictionary<decimal, System.Drawing.Color> Stops
        { get => _usageR_EchelleBatiment; set => _usageR_EchelleBatiment = value; }
        private SortedDictionary<decimal, System.Drawing.Color> _usageR_EchelleBatiment = new SortedDictionary<decimal, System.Drawing.Color>();
    }
    /// <summary>
    /// Each instance gets its own empty dictionary, so gradients are never shared between objects
    /// unless the setter assigns one.
    /// </summary>
    public class GradientStops : EntityBase, Unit, IResettable, IValued
    {
        public virtual SortedDictionary<decimal, System.Drawing.Color> Gradient
        { get => _sectionVentilation; set => _sectionVentilation = value; }
        private SortedDictionary<decimal, System.Drawing.Color> _sectionVentilation = new SortedDictionary<decimal, System.Drawing.Color>();
    }
    /// <summary>
    /// Source has no default and starts null. The default colour passes 80 as the alpha argument of
    /// FromArgb, so lines draw partly transparent.
    /// </summary>
    public class LineSeriesStyle : hR, IValued
    {
        Geometry.Model.Curve3 source;
        public virtual Geometry.Model.Curve3 Source { get => source; set => source = value; }
        int lineWidth = 1;
        public virtual int LineWidth { get => lineWidth; set => lineWidth = value; }
        System.Drawing.Color lineColor = System.Drawing.Color.FromArgb(80, 0xff, 0x29, 0x69);
        public virtual System.Drawing.Color LineColor { get => lineColor; set => lineColor = value; }
    }
    /// <summary>
    /// Symbol and SymbolLabel start null and must be set before they are used. SymbolColor defaults
    /// to the same partly transparent colour as LineSeriesStyle.
    /// </summary>
    public class MarkerSeriesStyle : hR, IValued
    {
        Geometry.Model.Shape symbol;
        public virtual Geometry.Model.Shape Symbol
        { get => symbol; set => symbol = value; }
        System.Drawing.Color symbolColor = System.Drawing.Color.FromArgb(80, 0xff, 0x29, 0x69);
        public virtual System.Drawing.Color SymbolColor { get => symbolColor; set => symbolColor = value; }
        public virtual LabelStyle SymbolLabel { get => symbolLabel; set => symbolLabel = value; }
        LabelStyle symbolLabel;
        int symbolSize = 1;
        public virtual int SymbolSize { get => symbolSize; set => symbolSize = value; }
    }
    /// <summary>
    /// Points and Segments both start as empty lists, so items can be appended without a null check
    /// until a setter replaces a list.
    /// </summary>
    public class PointSeries : Geometry.Model.Shape, IValued, AttributeInfo
    {
        public virtual System.Collections.Generic.List<PointItem> Points
        { get => points; set => points = value; }
        System.Collections.Generic.List<PointItem> points = new System.Collections.Generic.List<PointItem>();
        /// <summary>
        /// Each element of a.Dgj goes through an explicit cast to PointItem and into a new list, so
        /// Points does not share a list with the mesh. Segments is assigned a.DgK directly, and a
        /// null mesh throws.
        /// </summary>
        public static explicit operator PointSeries(Geometry.Model.Mesh2 a)
        {
            return new PointSeries()
            {
                Segments = a.DgK,
                Points = a.Dgj.Select(c => (PointItem)c).ToList(),
            };
        }
        System.Collections.Generic.List<Geometry.Model.Face2> segments = new System.Collections.Generic.List<Geometry.Model.Face2>();
        public virtual System.Collections.Generic.List<Geometry.Model.Face2> Segments
        { get => segments; set => segments = value; }
    }
    /// <summary>
    /// Opacity and Scale both default to 1 from a single field declaration. Border gets its own
    /// GridStyle with that class's defaults.
    /// </summary>
    public class DisplayOptions : EntityBase
    {
        public virtual GridStyle Border
        { get => _391_elementBagUINT32s; set => _391_elementBagUINT32s = value; }
        private GridStyle _391_elementBagUINT32s = new GridStyle();
        public virtual double Opacity
        { get => _391_Height; set => _391_Height = value; }
        public virtual double Scale
        { get => _391_Width; set => _391_Width = value; }
        private double _391_Height = 1, _391_Width = 1;
        public virtual string Title
        { get => _391_muralDansLEspace; set => _391_muralDansLEspace = value; }
        private string _391_muralDansLEspace = Esp.Instru.R181.R18.P_Espaces;
    }
    /// <summary>
    /// Coordinates starts as a new Point2 rather than null. PointColor is backed by a private
    /// auto-property whose default passes 0xff as the alpha argument, so points are opaque unless
    /// changed.
    /// </summary>
    public class PointItem : Geometry.Model.Shape, IValued, RecordContracts.Curve2, RecordContracts.IGeometryItem, hR
    {
        public virtual Geometry.Model.Point2 Coordinates
        { get => _elementMeduim; set => _elementMeduim = value; }
        Geometry.Model.Point2 _elementMeduim = new Geometry.Model.Point2();
        public virtual System.Drawing.Color PointColor { get => _elemColor; set => _elemColor = value; }
        private System.Drawing.Color _elemColor { get; set; } = System.Drawing.Color.FromArgb(0xff, 0xfa, 0x22, 0x4a);
        /// <summary>
        /// Stores the given Point2 reference as Coordinates; every other member keeps its default,
        /// including PointColor.
        /// </summary>
        public static explicit operator PointItem(Geometry.Model.Point2 a)
        {
            return new PointItem()
            {
                Coordinates = a
            };
        }
    }
    /// <summary>
    /// The Text default calls GetString1 once for each new instance. TextColor passes 0x50, which
    /// is 80, as alpha, the same partly transparent value the line and marker styles use.
    /// </summary>
    public class TextStyle : hR, IValued
    {
        public virtual string Text
        { get => text; set => text = value; }
        string text = Contouring.Text.StringTable.GetString1();
        public virtual Defaults.Frame Font
        { get => font; set => font = value; }
        Defaults.Frame font = new Defaults.Frame();
        double fontSize = 1;
        public virtual double FontSize { get => fontSize; set => fontSize = value; }
        public virtual string FontFamily
        { get => fontFamily; set => fontFamily = value; }
        string fontFamily = "$..Body";
        public virtual System.Drawing.Color TextColor { get => textColor; set => textColor = value; }
        System.Drawing.Color textColor = System.Drawing.Color.FromArgb(0x50, 0xff, 0x29, 0x69);
    }
    /// <summary>
    /// Major and minor grids are shown at width 1 by default, while ShowLabels and Enabled default
    /// to false.
    /// </summary>
    public class GridStyle : EntityBase
    {
        public virtual bool ShowMajorGrid { get => showMajorGrid; set => showMajorGrid = value; }
        private bool showMajorGrid = true;
        public virtual double MajorWidth { get => majorWidth; set => majorWidth = value; }
        private bool showMinorGrid = true;
        double majorWidth = 1;
        public virtual bool ShowMinorGrid { get => showMinorGrid; set => showMinorGrid = value; }
        public virtual double MinorWidth { get => minorWidth; set => minorWidth = value; }
        double minorWidth = 1;
        public virtual bool ShowLabels { get => showLabels; set => showLabels = value; }
        bool showLabels;
        public virtual bool Enabled { get => enabled; set => enabled = value; }
        bool enabled;
    }
    /// <summary>
    /// Name and Caption are separate fields, each set from GetString1 at construction, so changing
    /// one leaves the other as it was.
    /// </summary>
    public class LabelStyle : EntityBase
    {
        private string name = Contouring.Text.StringTable.GetString1();
        public override string Name { get => name; set => name = value; }
        private string _391_RequeteWB = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// The shadow keeps the alpha and scales each channel by 0.3 with Math.Round, which rounds
        /// halves to even: R 5 gives 1.5, then 2, but R 15 gives 4.5, then 4. Transparency is (255
        /// - A) / 255, so alpha 200 gives 55 / 255, about 0.216. The double cast is needed because
        /// integer division would give 0 for every alpha above 0. Opacity is always 0.5 whatever
        /// the alpha.
        /// </summary>
        public static explicit operator LabelStyle(System.Drawing.Color a)
        {
            return new LabelStyle()
            {
                FillColor = a,
                ShadowColor = System.Drawing.Color.FromArgb(a.A, (int)Math.Round((a.R * 0.3)), (int)Math.Round((a.G * 0.3)), (int)Math.Round((a.B * 0.3))),
                GlowColor = System.Drawing.Color.White,
                OutlineColor = System.Drawing.Color.Gray,
                Transparency = (double)(255 - a.A) / 255,
                Opacity = 0.5,
            };
        }
        /// <summary>
        /// Default fill passes 255 as alpha, so it is fully opaque; outline defaults to gray and
        /// glow to white.
        /// </summary>
        public virtual System.Drawing.Color FillColor { get => _colorPrimaire; set => _colorPrimaire = value; }
        System.Drawing.Color _colorPrimaire = System.Drawing.Color.FromArgb(255, 0xff, 0x29, 0x69);
        System.Drawing.Color _391_ColorSecondaryLine = System.Drawing.Color.Gray;
        public virtual System.Drawing.Color OutlineColor { get => _391_ColorSecondaryLine; set => _391_ColorSecondaryLine = value; }
        System.Drawing.Color _391_ColorTernaryText = System.Drawing.Color.White;
        public virtual System.Drawing.Color GlowColor { get => _391_ColorTernaryText; set => _391_ColorTernaryText = value; }
        System.Drawing.Color _391_ColorOutline = System.Drawing.Color.FromArgb(0xff, 0x4d, 0x0c, 0x20);
        public virtual System.Drawing.Color ShadowColor { get => _391_ColorOutline; set => _391_ColorOutline = value; }
        /// <summary>
        /// Transparency defaults to 0 and Opacity to 0.5. Nothing in this class keeps the two
        /// values consistent with each other.
        /// </summary>
        double _391_highLightLineWidth;
        public virtual double Transparency { get => _391_highLightLineWidth; set => _391_highLightLineWidth = value; }
        double _391_secondaryLineWidth = 0.5;
        public virtual double Opacity { get => _391_secondaryLineWidth; set => _391_secondaryLineWidth = value; }
        public virtual string Caption { get => _391_RequeteWB; set => _391_RequeteWB = value; }
    }
    /// <summary>
    /// Panels starts empty and Legend starts as a new BoundingBox.
    /// </summary>
    public class PlotArea : EntityBase
    {
        private System.Collections.Generic.List<Panel2> _391_elements = new System.Collections.Generic.List<Panel2>();
        public virtual System.Collections.Generic.List<Panel2> Panels
        { get => _391_elements; set => _391_elements = value; }
        private Geometry.Model.BoundingBox _391_stringRequetes = new Geometry.Model.BoundingBox();
        public virtual Geometry.Model.BoundingBox Legend
        { get => _391_stringRequetes; set => _391_stringRequetes = value; }
    }
    /// <summary>
    /// Series has no initializer, so it starts null, unlike the other lists in these models. It
    /// must be assigned before items are added.
    /// </summary>
    public class Panel2 : EntityBase
    {
        private System.Collections.Generic.List<Geometry.Model.Shape> series;
        public virtual System.Collections.Generic.List<Geometry.Model.Shape> Series { get => series; set => series = value; }
        public virtual AxisOptions Axis { get => axis; set => axis = value; }
        AxisOptions axis = new AxisOptions();
    }
    /// <summary>
    /// Minimum, Spacing and Scale all default to 1. Ticks starts with a single entry, 0, not as an
    /// empty list.
    /// </summary>
    public class AxisOptions : EntityBase
    {
        double minimum = 1;
        public virtual double Minimum { get => minimum; set => minimum = value; }
        string _19_Typologie = Esp.Instru.R18.GXMLSpace.TypologieOU;
        public virtual string Title { get => _19_Typologie; set => _19_Typologie = value; }
        string _20_retourMoyen = Esp.Instru.R15.Artefact.Collector.AutoDetectFridgeOU;
        public virtual string Format { get => _20_retourMoyen; set => _20_retourMoyen = value; }
        public virtual double Spacing { get => _21_type; set => _21_type = value; }
        double _21_type = 1;
        public virtual double Scale { get => _22_SectionAngleOUT; set => _22_SectionAngleOUT = value; }
        double _22_SectionAngleOUT = 1;
        private System.Collections.Generic.List<double> _391_tableauDencombrements = new System.Collections.Generic.List<double>() { 0 };
        public virtual System.Collections.Generic.List<double> Ticks
        { get => _391_tableauDencombrements; set => _391_tableauDencombrements = value; }
    }
}

namespace Charts.Layout
{
    /// <summary>
    /// Data and Theme start null. Canvas is created up front, so its size and margins are always
    /// present on a new config.
    /// </summary>
    public class ChartConfig : EntityBase, Filter, IResettable, IValued
    {
        public virtual App.Settings.ColumnInfo Data { get => _391_DoorMinMeter; set => _391_DoorMinMeter = value; }
        App.Settings.ColumnInfo _391_DoorMinMeter;
        public virtual App.Settings.TextFields Theme { get => _391_GI_WindowsStandards; set => _391_GI_WindowsStandards = value; }
        App.Settings.TextFields _391_GI_WindowsStandards;
        public virtual ChartCanvas Canvas { get => _391_renderGraph; set => _391_renderGraph = value; }
        ChartCanvas _391_renderGraph = new ChartCanvas();
    }
    /// <summary>
    /// The default canvas is 800 wide and 600 high, with its own PlotMargins.
    /// </summary>
    public class ChartCanvas : EntityBase, Filter, IResettable, IValued
    {
        public virtual Charts.Ranges.PlotMargins Margins
        { get => graphRenderDrawer; set => graphRenderDrawer = value; }
        private Charts.Ranges.PlotMargins graphRenderDrawer = new Charts.Ranges.PlotMargins();
        public virtual double Width { get => x; set => x = value; }
        double x = 800, y = 600;
        public virtual double Height { get => y; set => y = value; }
    }
}

namespace Charts.Ranges
{
    /// <summary>
    /// Tracing the fields to the properties gives the default margins Top 20, Right 50, Bottom 50
    /// and Left 20.
    /// </summary>
    public class PlotMargins : EntityBase
    {
        public virtual double Top { get => xMIN; set => xMIN = value; }
        double xMIN = 20, xMAX = 50, yMIN = 50, yMAX = 20;
        public virtual double Right { get => xMAX; set => xMAX = value; }
        public virtual double Bottom { get => yMIN; set => yMIN = value; }
        public virtual double Left { get => yMAX; set => yMAX = value; }
    }
}

namespace Charts.Data
{
    /// <summary>
    /// Categories and Values are parallel lists read by Interpolate. A value's position in
    /// Categories either picks the entry at the same position in Values, or, when Values holds
    /// exactly two numbers, is rescaled between them. The lists may differ in length because extra
    /// positions wrap.
    /// </summary>
    public class CategoricalAxis : SeriesResult, IValued
    {
        public virtual System.Collections.Generic.List<string> Categories { get => categories; set => categories = value; }
        System.Collections.Generic.List<string> categories = new System.Collections.Generic.List<string>();
        List<object> values = new List<object>();
        public virtual System.Collections.Generic.List<object> Values { get => values; set => values = value; }
        public virtual string Title { get => title; set => title = value; }
        string title = Contouring.Text.StringTable.GetString1();
    }
    /// <summary>
    /// Domain and Range are both built from 0 and 1, and Rescale between two identical intervals
    /// returns its input, so a default axis maps every number to itself.
    /// </summary>
    public class ContinuousAxis : SeriesResult, IValued
    {
        bool isInverted;
        public virtual Indexing.Interval Domain { get => domain; set => domain = value; }
        bool isLogScale;
        Indexing.Interval domain = new Indexing.Interval(0, 1), range = new Indexing.Interval(0, 1);
        public virtual Indexing.Interval Range { get => range; set => range = value; }
        public virtual bool IsInverted { get => isInverted; set => isInverted = value; }
        public virtual bool IsLogScale { get => isLogScale; set => isLogScale = value; }
        string unit = Contouring.Text.StringTable.GetString1();
        public virtual string Unit { get => unit; set => unit = value; }
    }
}
