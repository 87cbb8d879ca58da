using System.Windows;
using System.Windows.Controls;
using Fentetor.Data.Enums;

namespace Fentetor.Dialogs
{
    /// <summary>
    /// How a document without saved settings starts (TagExtensions2.ShowStartDialog; built in code,
    /// without XAML): with the tag types the
    /// active view uses, or from scratch. Each button sets the option and confirms; closing cancels.
    /// </summary>
    public class StartDialog : Window
    {
        public SettingsStartOption StartOption { get; set; }

        public StartDialog()
        {
            var panel = ToolWindowParts.Open(this, nameof(StartDialog), null);
            ToolWindowParts.AddButton(panel, nameof(SettingsStartOption.DetectFromView), (s, e) => Choose(SettingsStartOption.DetectFromView));
            ToolWindowParts.AddButton(panel, nameof(SettingsStartOption.StartFromScratch), (s, e) => Choose(SettingsStartOption.StartFromScratch));
        }

        private void Choose(SettingsStartOption option)
        {
            StartOption = option;
            DialogResult = true;
        }
    }
}
