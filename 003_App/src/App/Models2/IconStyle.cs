/*
 * Groups display data for an element: its Type, an arbitrary payload object, a Bitmap icon, a
 * caption, a scale factor and tooltip text. Each value is held in a field behind a plain virtual
 * property.
 */
using System;
using System.Drawing;

namespace App.Models2
{
    public partial class IconStyle : App.Core.EntityBase
    {
        private Type _type;
        private object _object;
        /// <summary>
        /// Caption is backed by _iconName and Tooltip by _iconUrl. Both start from
        /// StringTable.GetString1.
        /// </summary>
        private string _iconName = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// Scale starts at 1, and the setter accepts any double, including zero or negatives.
        /// </summary>
        private double _iconScale = 1;
        private string _iconUrl = Contouring.Text.StringTable.GetString1();

        public virtual Type ElementType
        {
            get => _type;
            set => _type = value;
        }

        public virtual object Payload
        {
            get => _object;
            set => _object = value;
        }

        /// <summary>
        /// The setter only swaps the Bitmap reference. The previous bitmap is neither copied nor
        /// disposed here.
        /// </summary>
        public virtual Bitmap Icon
        {
            get => icon;
            set => icon = value;
        }

        public virtual string Caption
        {
            get => _iconName;
            set => _iconName = value;
        }

        public virtual double Scale
        {
            get => _iconScale;
            set => _iconScale = value;
        }

        public virtual string Tooltip
        {
            get => _iconUrl;
            set => _iconUrl = value;
        }
    }
}
