/*
 * A settings profile that is written to disk and read back as an encrypted file. The constructor
 * fills in the profile name and Revit version, creates the layout and catalog objects, and sets a
 * context on the catalog's layout request. SaveToFile serializes the object to text, encodes it as
 * UTF-8, encrypts it with AES and writes the bytes. LoadFromFile runs the same steps in reverse.
 * Both methods use the same static key and salt, which a saved file needs in order to be read
 * back.
 */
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
        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string RevitVersion { get => revitVersion; set => revitVersion = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string revitVersion;
        public string ProfileName { get => profileName; set => profileName = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string profileName = null;
        public bool UseDefaults { get => useDefaults; set => useDefaults = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool useDefaults = default;
        public HostOptions Layout { get => layout; set => layout = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HostOptions layout = null;
        public AlignConfig Catalog { get => catalog; set => catalog = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AlignConfig catalog = null;
        /// <summary>
        /// JsonIgnore tells Newtonsoft.Json to leave the two view-model references, Session and
        /// Lookup, out of the saved text.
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
        /// Shared by SaveToFile and LoadFromFile. A file saved with one key and salt cannot be read
        /// back with different ones.
        /// </summary>
        [JsonIgnore]
        private static string cipherSalt = App.Strings.StringTable.LazyString404();
        [JsonIgnore]
        private static string cipherKey = App.Strings.StringTable.LazyString405();

        public SettingsFile()
        {
            ProfileName = Fentetor.App.cFe.GetProfileName();
            RevitVersion = Fentetor.App.cFe.GetRevitVersion();

            // Catalog must be assigned before the next line but one reads Catalog.Layout, or that
            // call would throw a NullReferenceException.
            Catalog = new AlignConfig();
            Layout = new HostOptions();
            Catalog.Layout.GetRequest().SetContext(RevitTagging.TagExtensions3.DetermineDomainMode());
        }

        public void SaveToFile(string a)
        {
            string b = RevitTagging.TagExtensions4.SerializeTagGroup(this);
            byte[] c = Encoding.UTF8.GetBytes(b);
            byte[] d = App.Extensions.LicenseManager.EncryptAes(c, cipherKey, cipherSalt);

            // File.WriteAllBytes creates the file, or replaces an existing file completely.
            File.WriteAllBytes(a, d);
        }

        public static SettingsFile LoadFromFile(string a)
        {
            // Nothing here catches exceptions, so a missing file, a failed decryption or bad
            // serialized text is passed on to the caller as an exception.
            byte[] b = File.ReadAllBytes(a);
            byte[] c = App.Extensions.LicenseManager.DecryptAes(b, cipherKey, cipherSalt);

            string d = Encoding.UTF8.GetString(c);
            return RevitTagging.TagExtensions4.DeserializeTagGroup(d);
        }
    }
}
