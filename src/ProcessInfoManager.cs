/*
 * Remembers one size per target application and function name. The key is the executable path of
 * the process that owns Target.MainWindowHandle, joined with the function name. AddCurrentProcess
 * overwrites the size stored under an existing key or adds a new entry. GetCurrentProcessSize
 * reads the size back and returns an empty Size when nothing is stored or the process cannot be read.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

namespace MigemizeWindows
{
    static class ProcessInfoManager
    {
        private static ProcessInfoCollection _processCol = new ProcessInfoCollection();

        public static void AddCurrentProcess(string funcName, Size size)
        {
            // Any failure here is swallowed and the size is simply not stored. One example is
            // reading the main module of a process this program cannot access.
            try
            {
                string processName = GetProcessPath();
                if (processName == "") return;

                if (_processCol.ContainsKey(processName + funcName))
                    _processCol.Update(processName + funcName, new ProcessInfo(processName, funcName, size));
                else
                    _processCol.Add(processName + funcName, new ProcessInfo(processName, funcName, size));
            }
            catch { }

        }

        public static Size GetCurrentProcessSize(string funcName)
        {
            // As in AddCurrentProcess, a process this program cannot read gives an empty Size.
            try
            {
                string processName = GetProcessPath();
                if (processName == "") return new Size();

                if (_processCol.ContainsKey(processName + funcName))
                    return _processCol[processName + funcName].Size;
                else
                    return new Size();
            }
            catch
            {
                return new Size();
            }
        }

        private static string GetProcessPath()
        {
            int pid;
            Win32.GetWindowThreadProcessId(Target.MainWindowHandle, out pid);
            using (var proc = Process.GetProcessById(pid))
            {
                // A pid of 0 is reported as an empty path, so callers skip storing and return an
                // empty Size.
                if (pid == 0)
                {
                    return "";
                }
                else
                {
                    return proc.MainModule.FileName;
                }
            }
        }
    }

    class ProcessInfoCollection : Dictionary<string, ProcessInfo>
    {
        public void Update(string key, ProcessInfo info)
        {
            this[key].Update(info.Size);
        }
    }

    class ProcessInfo
    {
        public ProcessInfo(string processName, string funcName, Size size)
        {
            // ProcessName holds the same combined path-plus-function string that is used as the
            // dictionary key.
            this.ProcessName = processName + funcName;
            this.Size = size;
        }

        public Size Size { get; private set; }
        public string ProcessName { get; private set; }

        public void Update(Size size)
        {
            Size = size;
        }
    }
}
