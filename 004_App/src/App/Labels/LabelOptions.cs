/*
 * Declares small setting types, each adding one or two virtual properties to SettingBase, while
 * PlainOption adds none. Text defaults to empty strings and flags default to true, so a new
 * instance is enabled with no text. Long values start at -1.
 */
using SettingBases;

namespace App.Labels
{
    public class TextOption : SettingBase, IIdentified
    {
        public virtual string Text { get; set; } = "";
        public virtual bool Enabled { get; set; } = true;
    }
    
    public class IdOption : SettingBase, IIdentified
    {
        public virtual long Id { get; set; } = -1L;
    }

    public class PlainOption : SettingBase, IIdentified
    {
    }

    public class LimitOption : SettingBase, IIdentified
    {
        public virtual long Limit { get; set; } = -1L;
    }

    public class TextFlagOption : SettingBase, IIdentified
    {
        public virtual string Label { get; set; } = "";
        public virtual bool Active { get; set; } = true;
    }
    
    public class OffsetOption : SettingBase, IIdentified
    {
        public virtual long Offset { get; set; } = -1L;
    }

    public class NestedOption : SettingBase, IIdentified
    {
        /// <summary>
        /// Unlike the other options, Inner has no initializer and stays null until assigned.
        /// </summary>
        public virtual SettingValue Inner { get; set; }
    }

    public class LabelFlagOption : SettingBase, IIdentified
    {
        public virtual string Caption { get; set; } = "";
        public virtual bool Visible { get; set; } = true;
    }
}
