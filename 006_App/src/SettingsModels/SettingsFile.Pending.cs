// Members of SettingsFile.cs moved out unchanged: they do not compile yet (the settings editor's view
// models, the settings serialisation of TagExtensions4.6.cs; see the README, Part 006). This file
// stays out of the build.
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure.StructuralSections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Fentetor.Data;
using Newtonsoft.Json;
using Autodesk.Revit.Creation;
using System.Management;
using System.Runtime;
using System.Diagnostics;

namespace SettingsModels
{
    public partial class SettingsFile
    {
        /// <summary>
        /// Runtime view models are excluded from JSON, so after LoadFromFile both Session and
        /// Lookup are null until reattached.
        /// </summary>
        [JsonIgnore]
        public CategoryEditor.ViewSetEditorViewModel Session { get => session; set => session = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CategoryEditor.ViewSetEditorViewModel session = null;
        [JsonIgnore]
        public CategoryEditor.MainViewModel Lookup { get => lookup; set => lookup = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CategoryEditor.MainViewModel lookup = null;

        /// <summary>
        /// Serialize, UTF-8 encode, then encrypt. WriteAllBytes replaces any existing file at that
        /// path in full.
        /// </summary>
        public void SaveToFile(string a)
        {
            string b = RevitTagging.TagExtensions4.SerializeTagGroup(this);
            byte[] c = Encoding.UTF8.GetBytes(b);
            byte[] d = Crypto.FileCipher.Encrypt(c, cipherKey, cipherSalt);

            File.WriteAllBytes(a, d);
        }

        /// <summary>
        /// The exact inverse of SaveToFile. I/O, decryption and JSON failures are not caught here
        /// and reach the caller.
        /// </summary>
        public static SettingsFile LoadFromFile(string a)
        {
            byte[] b = File.ReadAllBytes(a);
            byte[] c = Crypto.FileCipher.Decrypt(b, cipherKey, cipherSalt);

            string d = Encoding.UTF8.GetString(c);
            return RevitTagging.TagExtensions4.DeserializeTagGroup(d);
        }
    }
}
