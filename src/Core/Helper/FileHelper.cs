/*
 * Reads a whole file as text. Any exception is passed to the log's Debug and turned into a null
 * result.
 */
using System;
using System.IO;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Core.Helper
{
    public static class FileHelper
    {
        public static string LoadFileContent(string path, ICytaLin log)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                log?.Debug($"Could not read file ({path})", ex);
                return null;
            }
        }
    }
}
