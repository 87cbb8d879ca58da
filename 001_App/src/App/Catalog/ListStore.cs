/*
 * Keeps a persisted list of tags, stored as JSON at FileIndex.configPath, in step with the running
 * index. AddEntry and ToggleEntry each load the current list, or start an empty one when nothing
 * loads, change it, and hand it to SaveList with overwrite forced on. SaveList checks every tag,
 * replaces the file, and reloads the index only when apply is true.
 */
using System;
using System.IO;
using System.Linq;
using App.Serialization;
using Diagnostics;
using Profiles3;


namespace App.Catalog
{
    public static class ListStore
    {
        /// <summary>
        /// Rejects an invalid path before loading anything, so a bad path never rewrites the file.
        /// </summary>
        public static bool AddEntry(string path, bool apply = true)
        {
            if (!FileIndex.IsValidSearchPath(path))
            {
                return false;
            }

            var tagContainer = FileIndex.LoadConfig() ?? new TagContainer();
            tagContainer.Tags.Add(path);
            return SaveList(tagContainer, true, apply);
        }

        /// <summary>
        /// Only removes: the call fails with a warning when the path is absent, and nothing is ever
        /// added here.
        /// </summary>
        public static bool ToggleEntry(string path, bool apply = true)
        {
            if (string.IsNullOrEmpty(path))
            {
                Logger.Error(" 指引中族群错误");
                return false;
            }

            var tagContainer = FileIndex.LoadConfig() ?? new TagContainer();

            if (!tagContainer.Tags.Contains(path))
            {
                Logger.Warning(" 没有该权属。无法移除");
                return false;
            }
            tagContainer.Tags.Remove(path);
            return SaveList(tagContainer, true, apply);
        }

        /// <summary>
        /// Returns false without touching the file if any tag fails IsValidSearchPath, or if a file
        /// exists and overwrite is false.
        /// </summary>
        public static bool SaveList(TagContainer container, bool overwrite = false, bool apply = true)
        {
            if (container == null)
            {
                Logger.Error(" 指引传入值为null");
                return false;
            }
            if (container.Tags.Any(tag => !FileIndex.IsValidSearchPath(tag)))
                return false;

            if (File.Exists(FileIndex.configPath))
            {
                if (!overwrite)
                {
                    Logger.Error("指引已配置过信息。 请重置使用");
                    return false;
                }

                // The old file is deleted before the write.
                File.Delete(FileIndex.configPath);
            }
            
            if (!Directory.Exists(Path.GetDirectoryName(FileIndex.configPath)))
                Directory.CreateDirectory(Path.GetDirectoryName(FileIndex.configPath));

            File.WriteAllText(FileIndex.configPath, BsonExtensions.ToJsonString(container));
            if (apply)
                FileIndex.ReloadIndex();
            return true;
        }
    }
}
