/*
 * Holds two flat settings records, one for box geometry and one for style ranges and envelope
 * values, as virtual auto-properties with no logic between them. Every numeric member starts at
 * 0.0, each enum member starts at its Default value and each text member starts at a shared string
 * table entry. The setters accept any value, including negative or NaN numbers, without checks.
 */
using App.Filters;
using App.Models;
using App.Resources;

namespace App.Settings
{
    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class BoxSettings : ModelBase, IDisplayConfig, ElementFilterItem, IEntity, FilterItem, IConfigurable, IFilterConfig
    {
        public virtual double      Width   { get; set; }     = 0.0;
        public virtual double      Height  { get; set; }     = 0.0;
        public virtual double      Depth   { get; set; }     = 0.0;
        public virtual double      Padding { get; set; }     = 0.0;
        /// <summary>
        /// Caption starts from the same string table entry that StyleSettings.Title and the sorting
        /// defaults use, and the call runs once for each new instance.
        /// </summary>
        public virtual string      Caption { get; set; }     = StringTable.TextEntry10();
        public virtual DisplayKind Kind    { get; set; }     = DisplayKind.Default;
        public virtual double      Spacing { get; set; }     = 0.0;
        public virtual double      Border  { get; set; }     = 0.0;
        public virtual LayoutMode  Layout  { get; set; }     = LayoutMode.Default;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class StyleSettings : ModelBase, IDisplayConfig, ElementFilterItem, IEntity, FilterItem, IConfigurable, IFilterConfig
    {
        public virtual double      Left     { get; set; }     = 0.0;
        public virtual double      Top      { get; set; }     = 0.0;
        public virtual double      Right    { get; set; }     = 0.0;
        public virtual double      Bottom   { get; set; }     = 0.0;
        public virtual string      Title    { get; set; }     = StringTable.TextEntry10();
        /// <summary>
        /// Style uses the same DisplayKind enum as BoxSettings.Kind, so both records draw from one
        /// set of kinds.
        /// </summary>
        public virtual DisplayKind Style    { get; set; }     = DisplayKind.Default;
        public virtual double      Start    { get; set; }     = 0.0;
        public virtual double      End      { get; set; }     = 0.0;
        public virtual double      Minimum  { get; set; }     = 0.0;
        public virtual double      Maximum  { get; set; }     = 0.0;
        public virtual double      Step     { get; set; }     = 0.0;
        public virtual double      Ceiling  { get; set; }     = 0.0;
        public virtual double      Floor    { get; set; }     = 0.0;
        public virtual double      Gain     { get; set; }     = 0.0;
        public virtual double      Softness { get; set; }     = 0.0;
        public virtual double      Attack   { get; set; }     = 0.0;
        public virtual double      Release  { get; set; }     = 0.0;
        public virtual double      Sustain  { get; set; }     = 0.0;
        /// <summary>
        /// Enabled defaults to false, so a new instance reports false until a caller sets it.
        /// </summary>
        public virtual bool        Enabled  { get; set; }     = false;
    }
}
