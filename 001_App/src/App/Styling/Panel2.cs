/*
 * Holds a panel description, three KeyCode values for top, bottom and side, and three doubles for
 * opacity, padding and margin. Each property is a virtual pass-through to its own field, with no
 * validation or change notification, so a value that is set is read back exactly.
 */
namespace App.Styling
{
    public class Panel2 : App.Contracts3.EntityBase, Presentation.IDescribed, App.Contracts3.IRecord
    {
        #region Implementations for inherited field: Description
        /// <summary>
        /// This overrides the base Description, so code that holds the panel as EntityBase still
        /// reads and writes this field. The text starts null.
        /// </summary>
        public override string Description { get => _description; set => _description = value; }

        #region Implementations for field: Description

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _description;

        #endregion
        #endregion

        /// <summary>
        /// The KeyCode fields have no initializer, so each starts at the default value of KeyCode.
        /// </summary>
        public virtual KeyCode Top { get => _top; set => _top = value; }
        public virtual KeyCode Bottom { get => _bottom; set => _bottom = value; }
        #region Implementations for field: Top

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private KeyCode _top;

        #endregion
        #region Implementations for field: Bottom

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private KeyCode _bottom;

        #endregion
        public virtual KeyCode Side { get => _side; set => _side = value; }
        /// <summary>
        /// Opacity, Padding and Margin carry the SettingProfile02 attribute, start at 0 and accept
        /// any double, including negative values.
        /// </summary>
        [App.Settings2.SettingProfile02]
        public virtual double Opacity { get => _opacity; set => _opacity = value; }
        [App.Settings2.SettingProfile02]
        public virtual double Padding { get => _padding; set => _padding = value; }
        [App.Settings2.SettingProfile02]
        public virtual double Margin { get => _margin; set => _margin = value; }
        #region Implementations for field: Side

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private KeyCode _side;
        #endregion
        #region Implementations for field: Opacity

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _opacity = 0;
        #endregion
        #region Implementations for field: Padding
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _padding = 0;
        #endregion
        #region Implementations for field: Margin
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _margin = 0;
        #endregion
    }
}
