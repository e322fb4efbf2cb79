// Stand-in for the Windows shell's SHDocVw interop (ShellWindows and InternetExplorer), which
// lists the shell's open folder windows. Here a folder window is a running explorer stand-in
// (stubs/explorer) started with a folder URL; the list is read from /proc each time it is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SHDocVw
{
    public class InternetExplorer
    {
        public string FullName { get; internal set; }
        public string LocationURL { get; internal set; }
    }

    public class ShellWindows : IEnumerable
    {
        private readonly List<InternetExplorer> windows = new List<InternetExplorer>();

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        public ShellWindows()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    byte[] buffer = new byte[4096];
                    int length = readlink(Path.Combine(dir, "exe"), buffer, buffer.Length);
                    if (length <= 0) continue;
                    string exe = Encoding.UTF8.GetString(buffer, 0, length);
                    if (!Path.GetFileNameWithoutExtension(exe).Equals("explorer", StringComparison.OrdinalIgnoreCase)) continue;
                    string[] args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0');
                    if (args.Length > 1 && args[1].StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    {
                        windows.Add(new InternetExplorer { FullName = exe, LocationURL = args[1] });
                    }
                }
                catch (IOException) { } // the process ended while it was read
                catch (UnauthorizedAccessException) { }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return windows.GetEnumerator();
        }
    }
}
