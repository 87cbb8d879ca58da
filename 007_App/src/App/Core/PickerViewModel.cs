using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace App.Core
{
    /// <summary>The elements a picker offers and the ones chosen.</summary>
    public class ElementSource
    {
        public ElementSource(IEnumerable<Element> elements) { Elements = elements.ToList(); }
        public List<Element> Elements { get; }
        public List<Element> SelectedElements { get; } = new List<Element>();
    }

    /// <summary>The view model of the element picker: the elements of the command, one or several chosen,
    /// and the window's close and result hooks.</summary>
    public class PickerViewModel
    {
        public PickerViewModel(App.Commands.CommandContext commandContext, bool multiSelect)
        {
            ElementSource = new ElementSource(commandContext.Elements);
            MultiSelect = multiSelect;
        }

        public ElementSource ElementSource { get; }
        public bool MultiSelect { get; }
        public Action CloseAction { get; set; }
        public Action<bool> SetDialogResultAction { get; set; }

        /// <summary>Takes the chosen elements (only the first when one may be chosen) and closes with OK.</summary>
        public void Accept(IEnumerable<Element> chosen)
        {
            ElementSource.SelectedElements.Clear();
            ElementSource.SelectedElements.AddRange(MultiSelect ? chosen : chosen.Take(1));
            SetDialogResultAction?.Invoke(true);
            CloseAction?.Invoke();
        }
    }
}
