using System;
using System.IO;

using SyroDor.LineSpeedMeter.Store;
using System.Diagnostics;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// This class is meant for communicating with the platform API's for launching a browser.
    /// </summary>
    class BrowserIF
    {
        /// <summary>
        /// Opens the URI in the browser file stored in DiskStore, or in the system default handler
        /// when none is stored.
        /// </summary>
        internal static void LaunchBrowser(Uri uri)
        {
            string userProvidedBrowserFile = DiskStore.Instance.UserProvidedBrowserFile;
            if (String.IsNullOrEmpty(userProvidedBrowserFile))
            {
                // Mono does not hand a URL to the desktop's opener, so on Unix xdg-open is called.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start("xdg-open", uri.ToString());
                }
                else
                {
                    Process.Start(uri.ToString());
                }
            }
            else
            {
                Process p = new Process();
                // The executable is started by its full path, with its folder as working
                // directory.
                p.StartInfo.FileName = userProvidedBrowserFile;
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(userProvidedBrowserFile);
                p.StartInfo.Arguments = uri.ToString();
                p.StartInfo.CreateNoWindow = false;
                p.Start();
            }
        }
    }
}
