/*
 * Declares a layout item interface that adds a settable list of labels to tag collections and
 * config base. It also declares enums for orientation, spacing, sizing and anchoring.
 */
namespace App.Layouts {
    using System.Collections.Generic;
    using Keyword = App.Tokens.Keyword;
    using ArithmeticOp = App.Tokens.ArithmeticOp;
    
    
    public interface ILayoutItem : Models5.ITagCollections, Models5.ConfigBase, App.Contracts3.IRecord {
        
        System.Collections.Generic.List<string> Labels {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Horizontal is zero, so an unset Orientation defaults to Horizontal.
    /// </summary>
    public enum Orientation {
        
        Horizontal = 0,
        
        Vertical = 1,
    }
    
    /// <summary>
    /// Auto and Compact come after the fixed sizes, so a numeric range check from Small to XLarge
    /// leaves them out.
    /// </summary>
    public enum Spacing {
        
        Small = 0,
        
        Medium = 1,
        
        Large = 2,
        
        XLarge = 3,
        
        Auto = 4,
        
        Compact = 5,
    }
    
    public enum Sizing {
        
        Fill = 0,
        
        Fit = 1,
        
        Stretch = 2,
        
        Crop = 3,
    }
    
    /// <summary>
    /// Anchor mixes the physical sides and Center with the logical Start and End, so any switch
    /// over it has to handle both kinds.
    /// </summary>
    public enum Anchor {
        
        Left = 0,
        
        Right = 1,
        
        Top = 2,
        
        Bottom = 3,
        
        Center = 4,
        
        Start = 5,
        
        End = 6,
    }
}
