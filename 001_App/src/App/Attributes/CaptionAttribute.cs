using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Attribute that holds a text and its caption.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public class CaptionAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string text = StringTable.Text010();

        public virtual string Text
        {
            get => text;

            private set => text = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string caption = StringTable.Text010();

        /// <summary>
        /// Caption; defaults to the text with its first letter in upper case.
        /// </summary>
        public virtual string Caption
        {
            get => caption;

            private set => caption = value;
        }

        /// <summary>
        /// Constructor for the CaptionAttribute attribute.
        /// </summary>
        /// <param name="name">The text.</param>
        /// <param name="value">The caption.</param>
        public CaptionAttribute(string name, string value = default)
        {
            // The caption is derived only when no caption is given and the text is non-null. An
            // explicit empty caption is kept, and a null text gives a null caption.
            if (value == default && name != default)
            {
                // Upper-cases only the first character, e.g. "width" becomes "Width"; an empty
                // text stays empty and "x" becomes "X".
                if (name.Length == 0) value = name;
                else if (name.Length == 1) value = char.ToUpper(name[0]).ToString();
                else value = char.ToUpper(name[0]).ToString() + name.Substring(1);
            }
            Text = name;
            Caption = value;
        }
    }
}
