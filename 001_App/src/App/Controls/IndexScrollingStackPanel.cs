/*
 * Makes the protected BringIndexIntoView public, so callers can scroll a virtualized panel to an
 * item by index.
 */
using System.Windows.Controls;

namespace App.Controls
{
    public class IndexScrollingStackPanel : VirtualizingStackPanel
    {
        public void ScrollToIndex(int index)
        {
            BringIndexIntoView(index);
        }
    }
}
