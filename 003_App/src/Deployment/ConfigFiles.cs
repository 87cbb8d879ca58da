using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Diagnostics2;
using Contouring.Text;
using App.Holders;
using BsonCodec;
using Numerics3;

namespace Deployment
{
    /// <summary>
    /// Main entry point for work with collections of <see cref="ConfigDocument"/> items.
    /// </summary>
    public static class ConfigFiles
    {
        /// <summary>
        /// Scan a folder for any preset serialized json files. 
        /// </summary>
        /// <remarks>
        /// This method should be called before fetching the target <see cref="ConfigDocument"/> by <see cref="Type"/> for later manipulation. 
        /// </remarks>
        /// <param name="sourceFolder">Target folder to search for any matching json file-saves.</param>
        public static void LoadFolder(string sourceFolder = null, string searchPattern = "*.json", bool forceRecheck = false, bool topAllDirectoriesOnly = false)
        {
            // With no folder given, the shared CommonApplicationData folder is used, so every user
            // on the machine reads the same settings.
            if (string.IsNullOrEmpty(sourceFolder))
                sourceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringTable.GetString274(), StringTable.GetString280());

            string searchHash = Path.Combine(sourceFolder, searchPattern);
            // The folder and pattern combined form the cache key, so the same folder scanned with
            // another pattern counts as a new scan; forceRecheck bypasses the cache.
            if (RegistryState.LoadedFolders.Contains(searchHash) && !forceRecheck)
                return; 

            // The flag name reads backwards: true limits the scan to the top folder, false
            // includes every subfolder.
            var searchType = topAllDirectoriesOnly ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
            // EnumerateFiles throws if the folder does not exist, and nothing here catches it, so
            // callers must ensure the folder exists.
            foreach (var file in Directory.EnumerateFiles(sourceFolder, searchPattern, searchType))
            {
                string
                    formattedData = StringTable.GetString1();
                try
                {
                    formattedData = File.ReadAllText(file);
                }
                catch (Exception e)
                {
                    Logger.LogError(e, StringTable.ReadFailedPrefix() + file + StringTable.GetString96());
                }
                // An unreadable file leaves the text empty and is skipped; the scan continues with
                // the next file.
                if (!string.IsNullOrEmpty(formattedData))
                {
                    try
                    {
                        // A file that parses to something other than ConfigDocument gives null, so
                        // GetType throws and the file is logged as a parse failure.
                        ConfigDocument obj = BsonExtensions.ParseTaggedText(formattedData) as ConfigDocument; 
                        Type objType = obj.GetType();

                        // Later files of the same type overwrite earlier ones, so with several
                        // files per type the last one enumerated wins.
                        RegistryState.ConfigsByType[objType] = obj;

                        // The path is recorded so SaveAllConfigs can write the document back to
                        // the file it came from.
                        RegistryState.SourcePaths[objType] = file; 
                    }
                    catch (Exception e)
                    {
                        Logger.LogWarning(e, StringTable.ParseFailedPrefix() + file + StringTable.ParseFailedSuffix());
                    }
                }
            }

            // The key is only added after the loop, so a scan that throws part way through is
            // retried on the next call.
            RegistryState.LoadedFolders.Add(searchHash);
        }

        public static void LoadFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                Logger.LogError(StringTable.EmptyPathMessage());
                return;
            }
            
            if(!File.Exists(filePath))
            {
                Logger.LogError(StringTable.MissingFilePrefix() + filePath + StringTable.MissingFileSuffix());
                return; 
            }

            string
                formattedData = StringTable.GetString1();
            try
            {
                formattedData = File.ReadAllText(filePath);
            }
            catch (Exception e)
            {
                Logger.LogError(e, StringTable.ReadFileFailedPrefix() + filePath + StringTable.GetString96());
            }
            // This catches both a failed read and a file that exists but has no content.
            if (string.IsNullOrEmpty(formattedData))
            {
                Logger.LogError(StringTable.EmptyFilePrefix() + filePath + StringTable.GetString96());
                return; 
            }
            
            try
            {
                // Same rule as the folder scan: the document replaces any loaded one of its type
                // and remembers this path.
                ConfigDocument obj = BsonExtensions.ParseTaggedText(formattedData) as ConfigDocument;
                Type objType = obj.GetType();

                RegistryState.ConfigsByType[objType] = obj;

                RegistryState.SourcePaths[objType] = filePath;
            }
            catch (Exception e)
            {
                Logger.LogError(e, StringTable.ParseFailedPrefix() + filePath + StringTable.ParseFailedSuffix());
            }
        }

        /// <summary>
        /// Writes the preset instance back to disk. 
        /// </summary>
        public static bool SaveConfig(ConfigDocument obj, bool saveToDisk = false, string sourceFolder = null)
        {
            // Nothing is written unless saveToDisk is true; the default call returns false and has
            // no effect.
            if (!saveToDisk)
                return false; 
            if(obj == null)
            {
                Logger.LogError(StringTable.NullConfigMessage()); 
                return false; 
            }

            // Despite its name, sourceFolder is the full output file path here; when empty, it is
            // built from the shared folder and a file name formatted from the type.
            if (string.IsNullOrEmpty(sourceFolder))
                sourceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringTable.GetString274(), StringTable.GetString280(), System.String.Format(StringTable.ConfigFileNameFormat(), obj.GetType())); 


            string
                serializedData = BsonExtensions.ToJsonText(obj);
            try
            {
                // WriteAllText fails if the folder is missing; that failure is logged and false is
                // returned.
                File.WriteAllText(sourceFolder, serializedData);
            }
            catch (Exception e)
            {
                Logger.LogError(e, System.String.Format(StringTable.SaveFailedFormat(), obj.GetType(), sourceFolder)); 
                return false;
            }
            // The document is put into the registry only after a successful write, so a failed
            // save leaves the registry unchanged.
            obj.RegisterConfig(); 
            return true;
        }

        public static bool SaveAllConfigs(string sourceFolder = null, bool saveToDisk = false)
        {
            if (!saveToDisk)
                return false;

            if (string.IsNullOrEmpty(sourceFolder))
                sourceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringTable.GetString274(), StringTable.GetString280());


            bool? 
                result = true; 
            foreach (var file in RegistryState.ConfigsByType)
            {
                string outPath = StringTable.GetString1(); 
                // The remembered source path is reused only when it lies under the target folder;
                // otherwise a new file name is built there.
                if (RegistryState.SourcePaths.ContainsKey(file.Key) && RegistryState.SourcePaths[file.Key].Contains(sourceFolder))
                    outPath = RegistryState.SourcePaths[file.Key]; 

                if(string.IsNullOrEmpty(outPath))
                outPath = Path.Combine(sourceFolder, System.String.Format(StringTable.ConfigFileNameFormat(), file.Value.GetType())); 
                // One failed save does not stop the loop; every document is attempted and the
                // result is false if any failed.
                if(!SaveConfig(file.Value, true, outPath))
                {
                    Logger.LogError(System.String.Format(StringTable.SaveAllFailedFormat(), file.Key, outPath));
                    result = false; 
                }
            }

            // An empty registry returns true.
            return result.Value; 
        }
    }


    /// <summary>
    /// Extension that puts a document into the in-memory registry, replacing any document already
    /// held for its runtime type.
    /// </summary>
    public static class ConfigRegistration
    {
        /// <summary>
        /// Saves this instance back to the collections where fetched from. 
        /// </summary>
        public static void RegisterConfig(this ConfigDocument obj)
        {
            if (obj == null)
            {
                Logger.LogError(StringTable.RegisterNullMessage()); 
                return; 
            }

            Type objType = obj.GetType(); 
            // The key is the runtime type, so a subclass instance is stored under the subclass,
            // not ConfigDocument.
            RegistryState.ConfigsByType[objType] = obj; 
        }
    }

    /// <summary>
    /// Shared contemporary data within the <see cref="ConfigFiles"/> type. 
    /// </summary>
    internal static class RegistryState
    {
        /// <summary>
        /// Thread-safe container enumerating objects by.their <see cref="Type"/> 
        /// </summary>
        internal static System.Collections.Concurrent.ConcurrentDictionary<Type, ConfigDocument> ConfigsByType
        {
            get => _dataList;
            set => _dataList = value; 
        }
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, ConfigDocument> 
            _dataList = new System.Collections.Concurrent.ConcurrentDictionary<Type, ConfigDocument>();

        /// <summary>
        /// For each <see cref="ConfigsByType"/> index entry, this containers the source path. 
        /// </summary>
        internal static System.Collections.Concurrent.ConcurrentDictionary<Type, string> SourcePaths
        {
            get => _dataPath;
            set => _dataPath = value;
        }
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, string>
            _dataPath = new System.Collections.Concurrent.ConcurrentDictionary<Type, string>();

        /// <summary>
        /// Thread-safe container to indicate if a key prefix has already been scanned. 
        /// </summary>
        internal static System.Collections.Concurrent.ConcurrentBag<string> LoadedFolders
        {
            get => _scannedFolders;
            set => _scannedFolders = value;
        }
        private static System.Collections.Concurrent.ConcurrentBag<string>
            _scannedFolders = new System.Collections.Concurrent.ConcurrentBag<string>();
    }


    /// <summary>
    /// Framework shared within the <see cref="ConfigFiles"/> type, this includes methods to 
    /// return residing data, or create and initialize one if it doesn't already.
    /// </summary>
    public static class ConfigExtensions
    {

        /// <summary>
        /// Return a cast list of scanned objects. 
        /// </summary>
        public static List<ConfigDocument> GetAllConfigs()
            => RegistryState.ConfigsByType.Values.ToList(); 
        /// <summary>
        /// Returns an instance by <see cref="Type"/>
        /// </summary>
        /// <remarks>
        /// This method will attempt to find a serialized <see cref="ConfigDocument"/> preset if available, otherwise, it will create the object from scratch. 
        /// </remarks>
        public static object GetOrCreateConfig(this Type schemaType)
        {
            // Every call triggers a scan of the default folder, but the cache key makes repeat
            // calls return at once.
            try
            {
                ConfigFiles.LoadFolder(null, StringTable.GetString399()); 
            }
            catch (DirectoryNotFoundException)
            {
                // A missing default folder holds no presets, so a default document is created below.
            }

            ConfigDocument result = null; 
            // If the object hasn't already been initialized. 
            if(!RegistryState.ConfigsByType.TryGetValue(schemaType, out result))
            {
                Logger.LogWarning(System.String.Format(StringTable.CreatingConfigFormat(), schemaType)); 
                ConfigDocument obj = null; 

                // Create an instance of the target Type...
                try
                {
                    // Instantiate
                    object instanceObject = Activator.CreateInstance(schemaType); 

                    try
                    {
                        // After it is successfully created, is it cast-able to a <see cref="ConfigDocument"/>?
                        obj = (ConfigDocument)instanceObject;
                    }
                    catch(Exception e)
                    {
                        Logger.LogError(e, System.String.Format(StringTable.CastFailedFormat(), instanceObject.GetType())); 
                        // An instance that cannot be cast is returned but not registered, so it is
                        // created again on every call.
                        return instanceObject; 
                    }


                }
                catch(Exception e)
                {
                    Logger.LogError(e, System.String.Format(StringTable.CreateFailedFormat(), schemaType));
                    return null; 
                }


                // The new default document is kept in memory only; it is not written to disk until
                // saved.
                RegistryState.ConfigsByType[schemaType] = obj; 

                return obj; 
            }
            return result; 
        }
    }
}
