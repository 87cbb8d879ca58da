/*
 * Stores the settings for drawing one chart axis: a numeric range, intervals and spacing, plus the
 * style codes for the axis line, ticks, grid, labels, border and fill.
 */
using App.Contracts3;

namespace App.Styling {
    public class AxisStyle : EntityBase, Presentation.IDescribed, IRecord {
        private string description;
        /// <summary>
        /// Description overrides the base member with a private field, so its value starts as null
        /// until it is set.
        /// </summary>
        public override string Description { get => description; set => description = value; }

        /// <summary>
        /// The range and the main interval carry one setting-profile attribute, while the minor and
        /// major intervals and the spacing carry another. All six numbers start at 0.
        /// </summary>
        [App.Settings2.SettingProfile02] public virtual double Minimum { get; set; } = 0;

        [App.Settings2.SettingProfile02] public virtual double Maximum { get; set; } = 0;

        [App.Settings2.SettingProfile02] public virtual double Interval { get; set; } = 0;

        [App.Settings2.SettingProfile14] public virtual double MinorInterval { get; set; } = 0;

        [App.Settings2.SettingProfile14] public virtual double MajorInterval { get; set; } = 0;

        [App.Settings2.SettingProfile14] public virtual double Spacing { get; set; } = 0;

        /// <summary>
        /// Every style code starts as KeyCode.aci until it is set.
        /// </summary>
        public virtual KeyCode LineStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode TickStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode GridStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode LabelStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode BorderStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode FillStyle { get; set; } = KeyCode.aci;
    }
}
