/*
 * Builds a WPF Image styled from a resource dictionary loaded by relative URI, with the given text
 * as tooltip; if loading throws, the error is logged and null is returned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;
using Diagnostics2;


namespace App.Features
{
    public static class ImageLoader
    {
        public static Image LoadImage(string a)
        {
            Style b;
            try
            {
                var d = new Uri(StringTable.Text557(), UriKind.Relative);
                // The as cast gives a null Style, rather than throwing, when the entry is not a
                // Style.
                b = new ResourceDictionary {Source = d}[StringTable.Text558()] as Style;
            }
            catch (Exception f)
            {
                Logger.LogError(StringTable.Text559() + f.Message);
                return null;
            }

            return new Image {Style = b, ToolTip = a};
        }
    }
}
