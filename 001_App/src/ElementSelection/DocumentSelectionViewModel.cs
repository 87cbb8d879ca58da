/*
 * Lists the host document and the linked documents chosen by the scope's display setting, and
 * tracks which of them are ticked. Each entry is identified by its link instance id, with -1
 * standing for the host, which has no link instance. GetSelectedIds and SetSelectedIds convert
 * between ticks and those ids. When the host is the only entry, Initialize ticks it and turns off
 * AllowLinkedSelection. The commands and the setter raise SelectionChanged after changing ticks.
 */
using System;
using WpfDialog;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using App.Models;
using App.ViewModels;
using Resources;
using RevitExtensions;
using RevitLinkSelection;
using RevitHelpers;
using Document = Autodesk.Revit.DB.Document;

namespace ElementSelection
{
    public class DocumentSelectionViewModel : ViewModelBase
    {
        //fields

        List<LinkedDocumentItem> documents;

        /// <summary>
        /// Starts as true; Initialize sets it to false when the model stands alone.
        /// </summary>
        bool _allowLinkedSelection = true;

        public Document Document { get; }

        public SelectionSettings Scope { get; set; }

        public List<LinkedDocumentItem> Documents
        {
            get { return documents; }
            private set { SetProperty(ref documents, value, StringTable.DocumentsPropertyName()); }
        }

        public bool AllowLinkedSelection
        {
            get => _allowLinkedSelection;
            set => _allowLinkedSelection = value;
        }

        public ICommand ToggleItemCommand { get; set; }

        public ICommand SelectAllCommand { get; set; }

        public ICommand DeselectAllCommand { get; set; }

        public event EventHandler SelectionChanged;

        //constructor

        public DocumentSelectionViewModel(Document doc, SelectionSettings p)
        {
            Document = doc;
            Scope = p;

            Initialize();

            ToggleItemCommand = new RelayCommand(PickAll, _ => true);
            SelectAllCommand = new RelayCommand(CheckSelectedLinks);
            DeselectAllCommand = new RelayCommand(ClearAll);
        }

        // Funcs

        public List<long> GetSelectedIds()
        {
            // The host has no LinkInstance, so it maps to -1. For example, ticking the host and a
            // link whose instance id is 42 yields [-1, 42].
            return Documents
            .Where(x => x.IsSelected).Select(x => GetLinkInstanceId(x) ?? -1L).ToList();
        }

        /// <summary>
        /// Clears all ticks first, and null only clears. The HashSet collapses duplicate ids. The
        /// id -1 ticks the first non-linked document, and any other id ticks the entry whose link
        /// instance id matches it; unmatched ids are skipped. The event fires even when nothing
        /// changed.
        /// </summary>
        public void SetSelectedIds(List<long> givenLinks)
        {
            Documents.ForEach(x => x.IsSelected = false);

            if (givenLinks is not null)
            {
                foreach (long link in new HashSet<long>(givenLinks))
                {
                    LinkedDocumentItem _link = null;
                    if (link == -1)
                        _link = Documents.FirstOrDefault(x => !x.Document.IsLinked);

                    else
                        _link = Documents.FirstOrDefault(x =>
                        GetLinkInstanceId(x)
                        ==
                        link); if (_link != null) _link.IsSelected = true;
                }
            }
            OnSelectionChanged();
        }

        /// <summary>
        /// Returns null for a host entry, so two host entries compare as equal when their ids are
        /// compared.
        /// </summary>
        static long? GetLinkInstanceId(LinkedDocumentItem item)
        {
            return item.LinkInstance == null ? (long?)null : ElementExtensions.GetIntegerId(item.LinkInstance.Id);
        }

        void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(null, EventArgs.Empty);
        }

        void Initialize()
        {
            Documents = new List<LinkedDocumentItem>();

            // With a display setting, documents come from FilterDocuments. Null results are
            // skipped, and each linked document gets its link instance looked up in the active
            // document.
            if (Scope?.Display != null)
            {
                foreach (var _doc in RevitExtensions2.FilterDocuments(Document, Scope.Display))
                {
                    if (_doc is null) continue;

                    var _curInst = new LinkedDocumentItem
                    {
                        Title = _doc.IsLinked ? _doc.Title : StringTable.HostDocumentTitle(),
                        Document = _doc,
                        LinkInstance = _doc.IsLinked ? ElementExtensions.FindLinkInstanceOfActiveDocument(_doc) : null
                    };

                    // Adds an entry only if no existing entry has the same link instance id.
                    // Because host entries all yield null and lifted != on two nulls is false,
                    // only the first host entry is kept. Documents sharing one instance are also
                    // listed only once.
                    if (Documents.All(link =>
                    GetLinkInstanceId(link)
                    !=
                    GetLinkInstanceId(_curInst)))
                    {
                        Documents.Add(_curInst);
                    }
                }
            }
            else
            {
                // Without a display setting, only the host document is listed.
                Documents.Add(new LinkedDocumentItem
                {
                    Title = StringTable.HostDocumentTitle(),
                    Document = Document,
                    LinkInstance = null
                });
            }

            // A single unlinked entry leaves nothing else to pick, so it is ticked up front and
            // linked selection is disabled. A Count of 1 guarantees FirstOrDefault returns an
            // entry here.
            if (IsStandAloneModel())
            {
                AllowLinkedSelection = false;
                Documents.FirstOrDefault().IsSelected = true;
            }
        }

        bool IsStandAloneModel()
        {
            return Documents.Count == 1 && !Documents[0].Document.IsLinked;
        }

        void PickAll(object p)
        {
            // Uses as instead of a cast, so both null and a parameter of another type return
            // early. The toggled item's IsSelected is copied onto each entry whose IsLoading is
            // set.
            var _source = p as LinkedDocumentItem;
            if (_source == null) return;

            foreach (var _inst in Documents)
            {
                if (_inst.IsLoading) _inst.IsSelected = _source.IsSelected;
            }

            OnSelectionChanged();
        }

        /// <summary>
        /// Ticks every entry and raises the event only if at least one was unticked.
        /// </summary>
        void CheckSelectedLinks()
        {
            if (Documents.Any(c => !c.IsSelected))
            {
                Documents.ForEach(c => c.IsSelected = true);

                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Unticks every entry and raises the event only if at least one was ticked.
        /// </summary>
        void ClearAll()
        {
            if (Documents.Any(c => c.IsSelected))
            {
                Documents.ForEach(c => c.IsSelected = false);

                OnSelectionChanged();
            }
        }
    }
}
