/*
 * Base for one settings file: it keeps the file's path and the text handed to the constructor, and
 * subclasses build typed read, write and remove methods on that cached text. A null text marks the
 * file as not loaded. WriteNewContentToSettingFile replaces the whole file and updates the cache
 * only after the write succeeds; on failure it logs, returns false and leaves Content as it was.
 * LoadContent returns the cache and does not read the disk.
 */
using System;
using System.IO;
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
    public abstract class SettingFile : ISettingFile
    {
        protected readonly ICytaLin _log;

        protected SettingFile(string fullPath, ICytaLin log, string content)
        {
            FullPath = fullPath;
            _log = log;
            Content = content;
            // An empty string still counts as loaded. ContentLoaded has no setter, so it keeps
            // this value even after a later successful write.
            ContentLoaded = content != null;
        }

        public string FullPath { get; }
        public string Content { get; private set; }
        public bool ContentLoaded { get; }

        protected string LoadContent()
        {
            return Content;
        }

        protected bool WriteNewContentToSettingFile(string newContent)
        {
            try
            {
                File.WriteAllText(FullPath, newContent);
                Content = newContent;
                return true;
            }
            catch (Exception ex)
            {
                _log?.Error($"Could not write setting file ({FullPath})", ex);
                return false;
            }
        }

        public abstract bool ReadBoolSetting(string settingName, bool fallbackValue);
        public abstract bool WriteBoolSetting(string settingName, bool value);
        public abstract int ReadIntSetting(string settingName, int fallbackValue);
        public abstract bool WriteIntSetting(string settingName, int value);
        public abstract string ReadStringSetting(string settingName, string fallbackValue);
        public abstract bool WriteStringSetting(string settingName, string value);
        public abstract bool RemoveSetting(string settingName);
    }
}
