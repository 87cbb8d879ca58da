/*
 * Immutable value bundling a title, text and ArithmeticOp style, all fixed by the constructor;
 * default(LabelInfo) carries null strings and the default style value.
 */
namespace Geometry5
{
    public struct LabelInfo
    {
        private readonly string title;
        private readonly string text;
        private readonly App.Tokens.ArithmeticOp style;

        public string Title => title;

        public string Text => text;

        public App.Tokens.ArithmeticOp Style => style;

        public LabelInfo(string title, string text, App.Tokens.ArithmeticOp style)
        {
            this.title = title;
            this.text = text;
            this.style = style;
        }
    }
}
