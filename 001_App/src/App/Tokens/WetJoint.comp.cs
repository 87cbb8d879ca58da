/*
 * Declares token enums for brackets, the four arithmetic operators and fourteen keywords, each
 * numbered from zero.
 */
namespace App.Tokens {
    using System;
    
    
    public enum Bracket {
        
        Open = 0,
        
        Close = 1,
    }
    
    public enum ArithmeticOp {
        
        Plus = 0,
        
        Minus = 1,
        
        Star = 2,
        
        Slash = 3,
    }
    
    /// <summary>
    /// Null is listed as a keyword with value 13, beside the control-flow and declaration words.
    /// </summary>
    public enum Keyword {
        
        If = 0,
        
        Else = 1,
        
        While = 2,
        
        For = 3,
        
        Return = 4,
        
        Break = 5,
        
        Continue = 6,
        
        Var = 7,
        
        Const = 8,
        
        Func = 9,
        
        Class = 10,
        
        Import = 11,
        
        Export = 12,
        
        Null = 13,
    }
}
