/*
 * Reads and writes settings in a JSON file, using setting names as JSON paths for SelectTokens.
 * The text loaded at construction goes to the base class, and each read or change parses
 * LoadContent() again. A change passes the whole re-serialized document to
 * WriteNewContentToSettingFile.
 */
using System;
using System.Linq;
using CytaLin.Commons.Interfaces;
using Newtonsoft.Json.Linq;
using TorroVia.Core.Helper;

namespace TorroVia.Core.Models
{
    public class JsonSettingFile : SettingFile
    {
        public JsonSettingFile(string fullPath, ICytaLin log) : base(fullPath, log,
            FileHelper.LoadFileContent(fullPath, log))
        {
        }

        public override bool ReadBoolSetting(string settingName, bool fallbackValue) => Read(settingName, fallbackValue);
        public override int ReadIntSetting(string settingName, int fallbackValue) => Read(settingName, fallbackValue);
        public override string ReadStringSetting(string settingName, string fallbackValue) => Read(settingName, fallbackValue);

        public override bool WriteBoolSetting(string settingName, bool value) => Change(settingName, token => token.Replace(value));
        public override bool WriteIntSetting(string settingName, int value) => Change(settingName, token => token.Replace(value));
        public override bool WriteStringSetting(string settingName, string value) => Change(settingName, token => token.Replace(value));

        public override bool RemoveSetting(string settingName)
        {
            // Removes the owning property so the key disappears along with its value. Other
            // tokens, such as array items, are removed directly.
            return Change(settingName, token => (token.Parent is JProperty ? token.Parent : token).Remove());
        }

        private T Read<T>(string settingName, T fallbackValue)
        {
            try
            {
                var token = JToken.Parse(LoadContent()).SelectTokens(settingName).FirstOrDefault();
                // Uses the first match. A parse or conversion error returns fallbackValue and is
                // logged through Debug.
                return token == null ? fallbackValue : token.ToObject<T>();
            }
            catch (Exception ex)
            {
                _log?.Debug($"Could not read {settingName} ({FullPath})", ex);
                return fallbackValue;
            }
        }

        private bool Change(string settingName, Action<JToken> change)
        {
            try
            {
                var root = JToken.Parse(LoadContent());
                var tokens = root.SelectTokens(settingName).ToList();
                tokens.ForEach(change);
                // Every match is changed, but when nothing matches, nothing is written and false
                // is returned, so a write cannot create a missing setting. For example,
                // {"a":{"b":1}} with path a.b and int 2 becomes {"a":{"b":2}}.
                return tokens.Count > 0 && WriteNewContentToSettingFile(root.ToString());
            }
            catch (Exception ex)
            {
                _log?.Error($"Could not write {settingName} ({FullPath})", ex);
                return false;
            }
        }
    }
}
