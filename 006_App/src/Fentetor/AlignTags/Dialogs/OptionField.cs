/*
 * Holds the text and numeric settings of one option: a label, unit and help text, a decimal Value,
 * and its Minimum (default 0), Maximum (1000), Increment (1) and DecimalPlaces (1).
 */
using System.Diagnostics;
using System.Reflection;

namespace Fentetor.AlignTags.Dialogs
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OptionField
    {
        public string Label { get; set; }
        public string Unit { get; set; }
        public string HelpText { get; set; }
        public decimal Value { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal minimum = default;
        public decimal Minimum { get => minimum; set => minimum = value; }

        public decimal Maximum { get; set; } = new decimal(1000);
        public decimal Increment { get; set; } = decimal.One;
        public int DecimalPlaces { get; set; } = 1;
    }
}
