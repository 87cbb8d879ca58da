/*
 * Holds one set of display settings: four numeric values, a list of per-category entries, on/off
 * switches for headers, outline, grid and each element kind, and eight colours, all seeded by the
 * parameterless constructor. The class has no behaviour of its own. Its base class and interfaces
 * connect it to the option-set, persistence and identity types.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Display
{
    public class DisplayOptions : 
      ModelBases.ModelBase,
      OptionSets.IOptionSet,
      Portfolio.IPersistable,
      ModelBases.IIdentified
    {
        /// <summary>
        /// The constructor leaves this null rather than empty, so readers must test for null before
        /// iterating or adding to it.
        /// </summary>
        public virtual List<RoomData.CategoryOptions> Entries { get; set; }

        public virtual double Offset { get; set; }

        public virtual double MaxLength { get; set; }

        public virtual double Threshold { get; set; }

        public virtual double Multiplier { get; set; }

        public virtual bool IsEnabled { get; set; }

        public virtual bool ShowHeaders { get; set; }

        public virtual bool IsLocked { get; set; }

        public virtual bool ShowOutline { get; set; }

        public virtual bool ShowGrid { get; set; }

        public virtual Color PrimaryColor { get; set; }

        public virtual Color SecondaryColor { get; set; }

        public virtual Color TertiaryColor { get; set; }

        public virtual Color AccentColor { get; set; }

        public virtual Color HighlightColor { get; set; }

        public virtual Color BackgroundColor { get; set; }

        public virtual Color WarningColor { get; set; }

        public virtual Color ErrorColor { get; set; }

        public virtual bool ShowDoors { get; set; }

        public virtual bool ShowWindows { get; set; }

        public virtual bool ShowRooms { get; set; }

        public virtual bool ShowLevels { get; set; }

        public virtual bool ShowAreas { get; set; }

        public virtual bool ShowVolumes { get; set; }

        public virtual bool ShowTags { get; set; }

        public virtual bool ShowDimensions { get; set; }

        /// <summary>
        /// Gives every property a starting value. The numbers start at 0.0, 10.0, 0.3 and 1.0.
        /// IsEnabled and IsLocked start false, and every other switch starts true.
        /// </summary>
        public DisplayOptions()
        {
            this.Entries = (List<RoomData.CategoryOptions>) null;
            this.Offset = 0.0;
            this.MaxLength = 10.0;
            this.Threshold = 0.3;
            this.Multiplier = 1.0;
            this.IsEnabled = false;
            this.ShowHeaders = true;
            this.IsLocked = false;
            this.ShowOutline = true;
            this.ShowGrid = true;
            // The three-argument Color.FromArgb takes red, green and blue and sets alpha to 255,
            // so every default colour is fully opaque.
            this.PrimaryColor = Color.FromArgb(150, (int) byte.MaxValue, 0);
            this.SecondaryColor = Color.FromArgb(0, 128, (int) byte.MaxValue);
            this.TertiaryColor = Color.FromArgb(0, (int) byte.MaxValue, (int) byte.MaxValue);
            this.AccentColor = Color.FromArgb((int) byte.MaxValue, 0, 0);
            this.HighlightColor = Color.FromArgb((int) byte.MaxValue, 128, 64);
            this.BackgroundColor = Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue);
            // WarningColor starts with the same components as HighlightColor, (255, 128, 64), but
            // changing one of these defaults leaves the other as it is.
            this.WarningColor = Color.FromArgb((int) byte.MaxValue, 128, 64);
            this.ErrorColor = Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, 0);
            this.ShowDoors = true;
            this.ShowWindows = true;
            this.ShowRooms = true;
            this.ShowLevels = true;
            this.ShowAreas = true;
            this.ShowVolumes = true;
            this.ShowTags = true;
            this.ShowDimensions = true;
        }
    }
}
