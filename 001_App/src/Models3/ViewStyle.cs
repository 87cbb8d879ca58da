/*
 * ViewStyle is a display settings record: offsets, tolerance and scale, visibility toggles, eight
 * colors and interaction permissions, plus an optional list of SegmentRule entries. It derives
 * from EntityBase and implements IValidatable, Command and IRecord, while its own body adds only
 * field-backed properties and an empty constructor. Every property reads and writes its backing
 * field directly, so no setter validates or clamps a value. Defaults come from field initializers
 * that run for each new instance before the constructor body, and the backing fields are hidden
 * from the debugger so only the properties show when inspecting an instance.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using App.Contracts3;
using Configuration;
using RoomExport;

namespace Models3
{
	public class ViewStyle : EntityBase, IValidatable, Command, IRecord
	{
		/// <summary>
		/// Rules starts as null, not an empty list, so code that walks it must check for null
		/// first.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private List<SegmentRule> _Rules = null;
		
		/// <summary>
		/// Offset range defaults to 0.0 through 10.0; since both setters just store the value,
		/// MinOffset can end up above MaxOffset.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _MinOffset = 0.0;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _MaxOffset = 10.0;
		
		/// <summary>
		/// Tolerance defaults to 0.3 and has no range enforced on it.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _Tolerance = 0.3;
		
		/// <summary>
		/// Scale defaults to 1.0 and, like the other doubles, keeps zero or negative values as
		/// stored.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _Scale = 1.0;
		
		/// <summary>
		/// Of the display toggles, ShowGrid and ShowHidden start off, while labels, dimensions and
		/// outline start on.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _ShowGrid = false;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _ShowLabels = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _ShowHidden = false;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _ShowDimensions = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _ShowOutline = true;
		
		/// <summary>
		/// The three-argument Color.FromArgb builds a color from red, green and blue with alpha
		/// fixed at 255, so every default color in this class is fully opaque.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _PrimaryColor = Color.FromArgb(150, 255, 0);
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _SecondaryColor = Color.FromArgb(0, 128, 255);
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _AccentColor = Color.FromArgb(0, 255, 255);
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _WarningColor = Color.FromArgb(255, 0, 0);
		
		/// <summary>
		/// HighlightColor and BorderColor share the same default components but are separate
		/// fields, so changing one leaves the other as it was.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _HighlightColor = Color.FromArgb(255, 128, 64);
		
		/// <summary>
		/// All three components at 255 give opaque white as the default background.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _BackgroundColor = Color.FromArgb(255, 255, 255);
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _BorderColor = Color.FromArgb(255, 128, 64);
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Color _SelectionColor = Color.FromArgb(255, 255, 0);
		
		/// <summary>
		/// Snap and tooltips start enabled.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _EnableSnap = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _EnableTooltips = true;
		
		/// <summary>
		/// All six Allow flags default to true; each is independent and is set on its own.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowEdit = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowDelete = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowResize = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowRotate = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowCopy = true;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _AllowPaste = true;
		
		
		/// <summary>
		/// Setting Rules stores the caller's list reference, so later changes to that list show
		/// through this property.
		/// </summary>
		public	virtual		List<SegmentRule>									Rules												{ get => _Rules; set => _Rules = value; }
		
		
		public	virtual		double												MinOffset											{ get => _MinOffset; set => _MinOffset = value; }
		
		
		public	virtual		double												MaxOffset											{ get => _MaxOffset; set => _MaxOffset = value; }
		
		
		public	virtual		double												Tolerance											{ get => _Tolerance; set => _Tolerance = value; }
		
		
		public	virtual		double												Scale												{ get => _Scale; set => _Scale = value; }
		
		
		public	virtual		bool												ShowGrid											{ get => _ShowGrid; set => _ShowGrid = value; }
		
		
		public	virtual		bool												ShowLabels											{ get => _ShowLabels; set => _ShowLabels = value; }
		
		
		public	virtual		bool												ShowHidden											{ get => _ShowHidden; set => _ShowHidden = value; }
		
		
		public	virtual		bool												ShowDimensions										{ get => _ShowDimensions; set => _ShowDimensions = value; }
		
		
		public	virtual		bool												ShowOutline											{ get => _ShowOutline; set => _ShowOutline = value; }
		
		
		/// <summary>
		/// Color is a struct, so this getter returns a copy; changing a color means assigning a new
		/// Color value.
		/// </summary>
		public	virtual		Color												PrimaryColor										{ get => _PrimaryColor; set => _PrimaryColor = value; }
		
		
		public	virtual		Color												SecondaryColor										{ get => _SecondaryColor; set => _SecondaryColor = value; }
		
		
		public	virtual		Color												AccentColor											{ get => _AccentColor; set => _AccentColor = value; }
		
		
		public	virtual		Color												WarningColor										{ get => _WarningColor; set => _WarningColor = value; }
		
		
		public	virtual		Color												HighlightColor										{ get => _HighlightColor; set => _HighlightColor = value; }
		
		
		public	virtual		Color												BackgroundColor										{ get => _BackgroundColor; set => _BackgroundColor = value; }
		
		
		public	virtual		Color												BorderColor											{ get => _BorderColor; set => _BorderColor = value; }
		
		
		public	virtual		Color												SelectionColor										{ get => _SelectionColor; set => _SelectionColor = value; }
		
		
		public	virtual		bool												EnableSnap											{ get => _EnableSnap; set => _EnableSnap = value; }
		
		
		public	virtual		bool												EnableTooltips										{ get => _EnableTooltips; set => _EnableTooltips = value; }
		
		
		public	virtual		bool												AllowEdit											{ get => _AllowEdit; set => _AllowEdit = value; }
		
		
		public	virtual		bool												AllowDelete											{ get => _AllowDelete; set => _AllowDelete = value; }
		
		
		public	virtual		bool												AllowResize											{ get => _AllowResize; set => _AllowResize = value; }
		
		
		public	virtual		bool												AllowRotate											{ get => _AllowRotate; set => _AllowRotate = value; }
		
		
		public	virtual		bool												AllowCopy											{ get => _AllowCopy; set => _AllowCopy = value; }
		
		
		public	virtual		bool												AllowPaste											{ get => _AllowPaste; set => _AllowPaste = value; }

		/// <summary>
		/// Empty body; every default comes from the field initializers above.
		/// </summary>
		public ViewStyle()
		{

		}
	}
}
