/*
 * Holds a text and a highlight flag for a label; neither setter raises change notification, unlike
 * the inherited flags.
 */
namespace App.Models
{
    public class LabelItem : ViewModelBase
    {
        private string name = null;
        private bool condition = false;
        public string Text { get { return name; } set { name = value; } }
        public bool IsHighlighted { get { return condition; } set { condition = value; } }
    }
}
