/*
 * Describes a document as a set of parts: lists for its titles and its content items, single
 * objects for header, footer, margins and layout, a caption string, a format kind, a caption
 * object and an origin segment. Every property is a field with a plain getter and setter. Every
 * field starts as a new empty list, a new object or a fetched string, so a new Document2 returns
 * no null part until a caller assigns one. The imported namespace supplies the ShapeModels types
 * named below.
 */
using ShapeModels;
namespace App.Tracking
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Document2 : ModelBase, IPersistable, ElementFilterItem, IEntity, IReferenceSource, IValidatable, IItemChangeNotifier, IChangeNotifier
    {
        /// <summary>
        /// Like every list here, Titles is handed out live and replaced by reference: Titles.Add
        /// changes this document, and assigning a list shares that list with the caller.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> titles = new List<string>(); 
        
        public virtual List<string> Titles
        {
            get
            {
                return titles; 
            }

            set
            {
                titles = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SectionInfo> sections = new List<SectionInfo>(); 
        
        public virtual List<SectionInfo> Sections
        {
            get
            {
                return sections; 
            }

            set
            {
                sections = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<NoteInfo> notes = new List<NoteInfo>(); 
        
        public virtual List<NoteInfo> Notes
        {
            get
            {
                return notes; 
            }

            set
            {
                notes = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<FigureInfo> figures = new List<FigureInfo>(); 
        
        public virtual List<FigureInfo> Figures
        {
            get
            {
                return figures; 
            }

            set
            {
                figures = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<TableInfo> tables = new List<TableInfo>(); 
        
        public virtual List<TableInfo> Tables
        {
            get
            {
                return tables; 
            }

            set
            {
                tables = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AnnotationInfo> annotations = new List<AnnotationInfo>(); 
        
        public virtual List<AnnotationInfo> Annotations
        {
            get
            {
                return annotations; 
            }

            set
            {
                annotations = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AppendixInfo> appendices = new List<AppendixInfo>(); 
        
        public virtual List<AppendixInfo> Appendices
        {
            get
            {
                return appendices; 
            }

            set
            {
                appendices = value; 
            }
        }
        
        /// <summary>
        /// Header is typed as Workspace.RangeSettings rather than as a type of its own, and each
        /// document builds a new one, as it does for the footer, margins and layout below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Workspace.RangeSettings header = new Workspace.RangeSettings(); 
        
        public virtual Workspace.RangeSettings Header
        {
            get
            {
                return header; 
            }

            set
            {
                header = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FooterInfo footer = new FooterInfo(); 
        
        public virtual FooterInfo Footer
        {
            get
            {
                return footer; 
            }

            set
            {
                footer = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MarginInfo margins = new MarginInfo(); 
        
        public virtual MarginInfo Margins
        {
            get
            {
                return margins; 
            }

            set
            {
                margins = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LayoutInfo layout = new LayoutInfo(); 
        
        public virtual LayoutInfo Layout
        {
            get
            {
                return layout; 
            }

            set
            {
                layout = value; 
            }
        }
        
        /// <summary>
        /// Starts with the same StringTable.TextEntry10 text as SettingsBundle.Label and
        /// Record.Title; the value is fetched once when the document is built, and later calls to
        /// TextEntry10 do not update it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string caption = App.Resources.StringTable.TextEntry10(); 
        
        public virtual string Caption
        {
            get
            {
                return caption; 
            }

            set
            {
                caption = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FormatKind format = FormatKind.Default; 
        
        public virtual FormatKind Format
        {
            get
            {
                return format; 
            }

            set
            {
                format = value; 
            }
        }
        
        /// <summary>
        /// Written as ShapeModels.Caption so the type can't be confused with this class's string
        /// property Caption; the two hold separate values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeModels.Caption metadata = new ShapeModels.Caption(); 
        
        public virtual ShapeModels.Caption Metadata
        {
            get
            {
                return metadata; 
            }

            set
            {
                metadata = value; 
            }
        }
        
        /// <summary>
        /// The default is a ShapeModels.Node, spelled with its namespace because inside
        /// App.Tracking the plain name Node means the Node class declared in this namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSegment origin = new ShapeModels.Node(); 
        
        public virtual CurveSegment Origin
        {
            get
            {
                return origin; 
            }

            set
            {
                origin = value; 
            }
        }
        public Document2()
        {
        }
    }
}
