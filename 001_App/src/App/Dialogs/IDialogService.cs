/*
 * Declares a service that shows a WPF message box with a title, message, button set and icon, and
 * returns the button result.
 */
namespace App.Dialogs {
    using System.Windows;
    using System.Windows.Input;
    using TextBox = System.Windows.Controls.TextBox;
    using Application = Autodesk.Revit.ApplicationServices.Application;
    using Element = Autodesk.Revit.DB.Element;
    using Mouse = System.Windows.Input.Mouse;
    
    
    public interface IDialogService {
        
        System.Windows.MessageBoxResult Show(string title, string message, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage image);
    }
}
