/*
 * Shows a modal WPF window that edits a caller's list of OptionField values and returns them as
 * doubles, remembering the last accepted values per key. Remembered values are kept in a static
 * dictionary for the life of the process. They are also written to, and read back from, a string
 * value under HKEY_CURRENT_USER, as invariant-culture numbers joined by a separator. PromptOptions
 * loads and pre-fills the fields, shows the window and saves on OK. The window itself only exposes
 * Fields through its DataContext and sets DialogResult.
 */
namespace Fentetor.AlignTags.OptionPrompt {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Controls;
    using System.Globalization;
    using Microsoft.Win32;
    using Autodesk.Revit.UI;
    using Fentetor;
    using Fentetor.AlignTags.Dialogs;
    using global::App.Strings;
    
    public partial class OptionsDialog : System.Windows.Window {
        /// <summary>
        /// Shared by every call and keyed by the dialog key; nothing here ever removes entries.
        /// </summary>
        private static readonly Dictionary<string, decimal[]> storedValues = new Dictionary<string, decimal[]>();
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.Generic.List<Fentetor.AlignTags.Dialogs.OptionField> fields;
        
        [System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=false)]
        public System.Collections.Generic.List<Fentetor.AlignTags.Dialogs.OptionField> Fields {
            get {
                return this.fields;
            }
        }
        
        /// <summary>
        /// Instances are made only through PromptOptions. MessageText is assigned after
        /// InitializeComponent because named elements exist only once it has run.
        /// </summary>
        private OptionsDialog(string title, string message, System.Collections.Generic.List<Fentetor.AlignTags.Dialogs.OptionField> fields) {
            this.Title = title;
            this.fields = fields;
            this.DataContext = this;
            this.InitializeComponent();
            this.MessageText.Text = message;
        }
        
        public static double[] PromptOptions(string key, string title, string message, System.Collections.Generic.List<Fentetor.AlignTags.Dialogs.OptionField> fields) {
            // The registry is read only while the key has no cached entry, so a failed load is
            // retried on the next call.
            if (!storedValues.ContainsKey(key) && TryLoadValues(key, out decimal[] loaded)) {
                storedValues[key] = loaded;
            }
            // Stored values are applied only when their count equals fields.Count. For example,
            // two stored numbers for a four-field dialog are ignored, and the caller's defaults
            // stay.
            bool restore = storedValues.TryGetValue(key, out decimal[] stored) && (stored.Length == fields.Count);
            if (restore) {
                for (int k = 0; (k < fields.Count); k = (k + 1)) {
                    fields[k].Value = stored[k];
                }
            }
            OptionsDialog dialog = new OptionsDialog(title, message, fields);
            new WindowInteropHelper(dialog).Owner = Fentetor.App.cFe.afe;
            // A null DialogResult, as when the window is closed another way, counts as cancel, and
            // nothing is cached or saved.
            if (dialog.ShowDialog().GetValueOrDefault() == false) {
                return null;
            }
            else {
                // The cache is updated before the registry write, so the values are kept for this
                // process even if saving fails.
                storedValues[key] = fields.Select(field => field.Value).ToArray();
                SaveValues(key, storedValues[key]);
                return fields.Select(field => (double)field.Value).ToArray();
            }
        }
        
        private static string GetValueName(string key) {
            return StringTable.LazyString489() + key;
        }
        
        private static bool TryLoadValues(string key, out decimal[] values) {
            values = null;
            try {
                string[] keyPaths = Fentetor.App.cFe.xd8353be02a7ce0bd();
                // Only the first path is used. An empty array throws, and the catch below turns
                // that into false.
                string keyPath = keyPaths.First();
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(keyPath)) {
                    string text = (registryKey?.GetValue(GetValueName(key)) as string);
                    if (string.IsNullOrEmpty(text)) {
                        return false;
                    }
                    string[] parts = text.Split(';');
                    decimal[] parsed = new decimal[parts.Length];
                    for (int i = 0; (i < parts.Length); i = (i + 1)) {
                        // A single unparsable part rejects the whole stored value rather than
                        // returning a partial array.
                        if (!decimal.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out parsed[i])) {
                            return false;
                        }
                    }
                    values = parsed;
                    return true;
                }
            }
            catch (Exception) {
                return false;
            }
        }
        
        private static void SaveValues(string key, decimal[] values) {
            try {
                string[] keyPaths = Fentetor.App.cFe.xd8353be02a7ce0bd();
                string keyPath = keyPaths.First();
                // Opens the key writable, creating it when it does not exist.
                using (RegistryKey registryKey = (Registry.CurrentUser.OpenSubKey(keyPath, true) ?? Registry.CurrentUser.CreateSubKey(keyPath))) {
                    registryKey.SetValue(GetValueName(key), string.Join(StringTable.LazyString490(), values.Select(value => value.ToString(CultureInfo.InvariantCulture))), RegistryValueKind.String);
                }
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Setting DialogResult closes the modal window and makes ShowDialog return true.
        /// </summary>
        private void OnOkClick(object sender, System.Windows.RoutedEventArgs e) {
            this.DialogResult = true;
        }
    }
    
}
