/*
 * Declares option enums for visibility, sort order, a thirteen-color palette, horizontal alignment
 * and top-or-bottom docking.
 */
namespace App.Options {
    using Models5;
    
    
    /// <summary>
    /// Hidden is zero, so an uninitialized ShowMode hides rather than shows.
    /// </summary>
    public enum ShowMode {
        
        Hidden = 0,
        
        Visible = 1,
        
        Collapsed = 2,
    }
    
    /// <summary>
    /// Unsorted comes last, so the two real sort directions are the values below two.
    /// </summary>
    public enum SortOrder {
        
        Ascending = 0,
        
        Descending = 1,
        
        Unsorted = 2,
    }
    
    public enum Palette {
        
        Red = 0,
        
        Green = 1,
        
        Blue = 2,
        
        Cyan = 3,
        
        Magenta = 4,
        
        Yellow = 5,
        
        Black = 6,
        
        White = 7,
        
        Gray = 8,
        
        Orange = 9,
        
        Purple = 10,
        
        Brown = 11,
        
        Pink = 12,
    }
    
    public enum Alignment {
        
        Left = 0,
        
        Center = 1,
        
        Right = 2,
    }
    
    public enum Dock {
        
        Top = 0,
        
        Bottom = 1,
    }
}
