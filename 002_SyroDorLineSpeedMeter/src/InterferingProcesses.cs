using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// This class is used to check if any process which are known to cause interference with LSM are running
    /// </summary>
    class InterferingProcesses
    {
        /// <summary>
        /// Returns null for a null list, otherwise the matching names. A name is added once per
        /// running process with that name, so duplicates are possible.
        /// </summary>
        public static string[] GetInterferingProcesses(string[] wellKnownList)
        {
            if (wellKnownList == null)
            {
                // No need to go any further. There are no processes to check for.
                return null;
            }

            List<string> processList = new List<string>();

            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                foreach (string wellKnown in wellKnownList)
                {
                    // Matches process names, which have no ".exe" extension, ignoring case.
                    if (String.Compare(process.ProcessName, wellKnown, true /* ignore case */) == 0)
                    {
                        // Adds the list entry rather than the process name, so the result keeps
                        // the list's spelling.
                        processList.Add(wellKnown);
                    }
                }
            }

            return processList.ToArray();
        }
    }
}
