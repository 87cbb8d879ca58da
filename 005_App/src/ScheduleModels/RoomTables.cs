/*
 * Describes a table layout. TableDefinition carries two alignments, a header id, header,
 * subheader, footer and caption text, two colours and an ordered list of ParameterRow entries.
 * Each ParameterRow carries one parameter's id, name, value, unit, format, header and footer text
 * plus a shade. RoomContainer extends TableDefinition with a RoomRecord reference, so a table can
 * be tied to one room. Every property is a plain pass-through, so nothing here fills rows or
 * checks that text and ids agree.
 */
using System.Collections.Generic;
using Modes;
using ScheduleModels;
using RoomData;
using App.Queries;
using Autodesk.Revit.DB;

namespace ScheduleModels {
    /// <summary>
    /// ElementInfo must be an interface, since TableDefinition already takes the single base-class
    /// slot; TableDefinition implements it as well.
    /// </summary>
    public class RoomContainer : TableDefinition, ElementInfo {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RoomRecord roomInfo = null;

        /// <summary>
        /// Starts null until assigned; it is marked with the same FlagAttribute arguments as Rows,
        /// Background, Foreground and ParameterRow.Shade.
        /// </summary>
        [App.Options.FlagAttribute(true, true)]
        public virtual RoomRecord RoomInfo {
            get => roomInfo;
            set =>  roomInfo = value;
        }
    }

    public class ParameterRow : ElementInfo {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ElementId parameterId = Autodesk.Revit.DB.ElementId.InvalidElementId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string parameterName = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string valueText = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string unitText = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string formatText = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string headerText = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string footerText = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Media.Color shade = System.Windows.Media.Color.FromRgb(220, 220, 220);

        public virtual ElementId ParameterId {
            get => parameterId;
            set =>  parameterId = value;
        }

        public virtual string ParameterName {
            get => parameterName;
            set =>  parameterName = value;
        }

        public virtual string ValueText {
            get => valueText;
            set =>  valueText = value;
        }

        public virtual string UnitText {
            get => unitText;
            set =>  unitText = value;
        }

        public virtual string FormatText {
            get => formatText;
            set =>  formatText = value;
        }

        public virtual string HeaderText {
            get => headerText;
            set =>  headerText = value;
        }

        public virtual string FooterText {
            get => footerText;
            set =>  footerText = value;
        }

        [App.Options.FlagAttribute(true, true)]
        public virtual System.Windows.Media.Color Shade {
            get => shade;
            set =>  shade = value;
        }
    }

    public class TableDefinition : ElementInfo {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Density alignment = Density.Value0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Density verticalAlignment = Density.Value0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ElementId headerId = Autodesk.Revit.DB.ElementId.InvalidElementId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string header = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string subheader = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string footerLine = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ParameterRow> rows = new System.Collections.Generic.List<ParameterRow>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string caption = string.Empty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Media.Color background = System.Windows.Media.Color.FromRgb(220, 220, 220);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Media.Color foreground = System.Windows.Media.Color.FromRgb(220, 220, 220);

        public virtual Density Alignment {
            get =>  alignment;
            set =>  alignment = value;
        }

        public virtual Density VerticalAlignment {
            get =>  verticalAlignment;
            set =>  verticalAlignment = value;
        }

        public virtual Autodesk.Revit.DB.ElementId HeaderId {
            get =>  headerId;
            set =>  headerId = value;
        }

        public virtual string Header {
            get =>  header;
            set =>  header = value;
        }

        public virtual string Subheader {
            get =>  subheader;
            set =>  subheader = value;
        }

        public virtual string FooterLine {
            get =>  footerLine;
            set =>  footerLine = value;
        }

        [App.Options.FlagAttribute(true, true)]
        public virtual List<ParameterRow> Rows {
            get =>  rows;
            set =>  rows = value;
        }

        /// <summary>
        /// Caption is the only member here marked with false as the FlagAttribute's second
        /// argument; every other flagged member in these classes passes true, true.
        /// </summary>
        [App.Options.FlagAttribute(true, false)]
        public virtual string Caption {
            get =>  caption;
            set =>  caption = value;
        }

        [App.Options.FlagAttribute(true, true)]
        public virtual System.Windows.Media.Color Background {
            get =>  background;
            set =>  background = value;
        }

        [App.Options.FlagAttribute(true, true)]
        public virtual System.Windows.Media.Color Foreground {
            get =>  foreground;
            set =>  foreground = value;
        }
    }
}
