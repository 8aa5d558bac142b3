using System;
using System.IO;

namespace Cyrerio.Common
{
    /// <summary>
    /// Settings read through Singleton&lt;AppSettings&gt;. BootStrapper.CheckDefaultDirectory creates
    /// every folder whose property name holds "Directory".
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// The Log folder beside the program.
        /// </summary>
        public string LogDirectory { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>
        /// Device independent units per inch: the DPI that thumbnails are rendered at.
        /// </summary>
        public double DIU { get; } = 96;
    }
}
