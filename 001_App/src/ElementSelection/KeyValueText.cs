/*
 * Holds a primary and a secondary string on top of ItemVisibility.
 */
namespace ElementSelection
{
    public class KeyValueText : global::ElementSelection.ItemVisibility
    {
        #region Properties

        public string PrimaryText { get; set; }

        public string SecondaryText { get; set; }

        #endregion
    }
}
