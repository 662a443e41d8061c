/*
 * Finds running processes by name, either to test whether any exist or to end them all. Each
 * process is first asked to close its main window and given three seconds, then killed and given
 * three more. An error on one process is logged and the loop moves on to the next.
 */
using System;
using System.Diagnostics;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Core.ProcessManager
{
    public static class ProcessChecker
    {
        public static bool IsActive(string processName)
        {
            // GetProcessesByName takes the name without the .exe extension.
            return Process.GetProcessesByName(processName).Length > 0;
        }

        public static void ExitAndKillProcess(string processName, ICytaLin log)
        {
            foreach (var process in Process.GetProcessesByName(processName))
            {
                try
                {
                    process.CloseMainWindow();
                    if (!process.WaitForExit(3000))
                    {
                        log?.Debug($"Killing process {processName} ({process.Id})");
                        process.Kill();
                        process.WaitForExit(3000);
                    }
                }
                catch (Exception ex)
                {
                    log?.Error($"Could not end process {processName}", ex);
                }
            }
        }
    }
}
