/*
 * Stores the settings for a four-sided border: a style code and a width for each of the top,
 * right, bottom and left sides.
 */
using App.Contracts3;

namespace App.Styling {
    public class BorderStyle2 : EntityBase, Presentation.IDescribed, IRecord {
        private string description;
        /// <summary>
        /// Description is kept in a private field and starts as null.
        /// </summary>
        public override string Description { get => description; set => description = value; }

        public virtual KeyCode TopStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode RightStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode BottomStyle { get; set; } = KeyCode.aci;

        public virtual KeyCode LeftStyle { get; set; } = KeyCode.aci;

        /// <summary>
        /// The top, right and bottom widths carry one setting-profile attribute, and the left width
        /// carries another; all four start at 0.
        /// </summary>
        [App.Settings2.SettingProfile02] public virtual double TopWidth { get; set; } = 0;

        [App.Settings2.SettingProfile02] public virtual double RightWidth { get; set; } = 0;

        [App.Settings2.SettingProfile02] public virtual double BottomWidth { get; set; } = 0;

        [App.Settings2.SettingProfile14] public virtual double LeftWidth { get; set; } = 0;
    }
}
