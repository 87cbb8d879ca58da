using System;

using Autodesk.Revit.DB;

using App.Model;
using App.Modes;

namespace App.ElementExport {
    /// <summary>
    /// Names a family's view, category, family and type, tied to one model element through
    /// ElementKey.
    /// </summary>
    public class FamilyViewInfo : PageEntry, ISourceElement {
        public ElementId ElementKey { get; set; }
        // The empty-tag list sets the tag as ElementKey; the select and show steps read it as the source element.
        ElementId ISourceElement.SourceElementId { get => ElementKey; set => ElementKey = value; }

		/// <summary>
		/// The name of the data's category
		/// </summary>
		[System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
        public string CategoryName { get; set; }

		/// <summary>
		/// The name of the data's view
		/// </summary>
		[System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
        public string ViewName { get; set; }

		/// <summary>
		/// The name of the data's family
		/// </summary>
		[System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
		public string FamilyName { get; set; }

		/// <summary>
		/// The name of the data's Type
		/// </summary>
		[System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
		public string TypeName { get; set; }
	}


    public class ExportOption : PageEntry {
        [System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
        public string Name { get; set; }
        /// <summary>
        /// Position of this option in export order.
        /// </summary>
        public int SortOrder { get; set; }
        public bool IsHidden { get; set; }
        public bool IsRequired { get; set; } 
    }

    /// <summary>
    /// Only this record carries [Serializable], so the other records here cannot pass through
    /// serializers that require the attribute.
    /// </summary>
    [Serializable]
    public class NamedElementRef : PageEntry {
        [System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
        public string Name { get; set; }
        public ElementId ElementKey { get; set; }
    }

    public class CategoryInfo : PageEntry {
        [System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
        public string Name { get; set; }
        public ElementId ElementKey { get; set; }
        /// <summary>
        /// Category holds the Revit object and BuiltInCategoryValue the enum; nothing here keeps
        /// the two, or ElementKey, in step.
        /// </summary>
        public Category Category { get; set; }
        /// <summary>
        /// View mode this category is grouped under.
        /// </summary>
        public ViewMode Group { get; set; }
        public BuiltInCategory BuiltInCategoryValue { get; set; }
    }
}
