/*
 * Observable entry pairing a title with a Revit Document and a RevitLinkInstance; Document and
 * LinkInstance stay null until assigned, and Title starts from the string table's Text010 entry.
 */
using App.Models;
using Autodesk.Revit.DB;
using Resources;

namespace WpfDialog
{
    public class LinkedDocumentItem : ObservableBase
    {
        private string title = Resources.StringTable.Text010();
        private Document document = null;
        private RevitLinkInstance linkInstance = null;

        public virtual string Title
        {
            get => title;
            set => title = value;
        }

        public virtual Document Document
        {
            get => document;
            set => document = value;
        }

        public virtual RevitLinkInstance LinkInstance
        {
            get => linkInstance;
            set => linkInstance = value;
        }
    }
}
