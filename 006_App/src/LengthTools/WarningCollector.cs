/*
 * Gathers distinct text messages and per-key counts while commands run, then Show presents them
 * together in one dialog. Nothing appears if neither kind was added. Messages keep the order they
 * were first added in, and the counts follow them, each formatted with its number and key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LengthTools
{
    // Handles warnings and errors from Fentetor commands
    // This class is used to aggregate warnings and report them in a message box.
    internal class WarningCollector
    {
        // Collects warnings, or errors.
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Running total per key, so AddCount merges repeats: calls with (key, 2) and then (key, 3)
        /// store 5.
        /// </summary>
        private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

        public bool HasMessages => messages.Count > 0 || counts.Count > 0;

        public void AddMessage(string message)
        {
            // Blank or whitespace-only messages and exact repeats are dropped, so each line shows
            // only once.
            if (!string.IsNullOrWhiteSpace(message) && !messages.Contains(message))
                messages.Add(message);
        }

        public void AddCount(string key, int count)
        {
            if (count <= 0)
                return;

            counts.TryGetValue(key, out int num);
            counts[key] = num + count;
        }

        // Shows a report with the collected warnings.
        public void Show(string title)
        {
            if (!HasMessages)
                return;

            List<string> warnings = new List<string>();
            warnings.AddRange(messages);

            if (counts.Count > 0)
            {
                // The extra string-table line goes between messages and counts only when both
                // kinds are present.
                if (warnings.Count > 0)
                    warnings.Add(App.Strings.StringTable.LazyString68());

                warnings.Add(App.Strings.StringTable.LazyString443());
                warnings.AddRange(counts.Select(pair => string.Format(App.Strings.StringTable.LazyString496(), pair.Value, pair.Key)));
            }

            // Any text message brings the warning icon; counts alone show as information.
            MessageBoxImage img = (messages.Count > 0) ? MessageBoxImage.Warning : MessageBoxImage.Information;
            App.Slots.MessageDialog.Show(string.Join(App.Strings.StringTable.LazyString96(), warnings), title, img);
        }
    }
}
