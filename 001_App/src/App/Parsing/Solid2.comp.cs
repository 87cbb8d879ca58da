/*
 * Declares the token categories and a punctuation enum naming twenty-five single characters,
 * numbered 0 to 24.
 */
namespace App.Parsing {
    using System;
    using ArithmeticOp = App.Tokens.ArithmeticOp;
    using Keyword = App.Tokens.Keyword;
    using Bracket = App.Tokens.Bracket;
    
    
    /// <summary>
    /// Comment is a token kind of its own, so code that skips comments can filter on it.
    /// </summary>
    public enum TokenKind {
        
        Identifier = 0,
        
        Number = 1,
        
        String = 2,
        
        Operator = 3,
        
        Comment = 4,
    }
    
    /// <summary>
    /// Plus, Minus, Star and Slash here are 4 to 7, while the same names in ArithmeticOp are 0 to
    /// 3. An integer cast between the two enums therefore maps Plus to Star.
    /// </summary>
    public enum Punctuation {
        
        Semicolon = 0,
        
        Comma = 1,
        
        Colon = 2,
        
        Dot = 3,
        
        Plus = 4,
        
        Minus = 5,
        
        Star = 6,
        
        Slash = 7,
        
        Percent = 8,
        
        Equal = 9,
        
        Less = 10,
        
        Greater = 11,
        
        Bang = 12,
        
        Amp = 13,
        
        Pipe = 14,
        
        Caret = 15,
        
        Tilde = 16,
        
        Question = 17,
        
        Hash = 18,
        
        At = 19,
        
        Dollar = 20,
        
        Backslash = 21,
        
        Quote = 22,
        
        Apostrophe = 23,
        
        Backtick = 24,
    }
}
