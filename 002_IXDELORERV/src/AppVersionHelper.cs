using System;
using System.IO;
using Abp.Reflection.Extensions;

namespace IXDELOR.ERV
{
    /// <summary>
    /// We should manually prepare a new version before a deployment.
    /// </summary>
    public class AppVersionHelper
    {
        public const string Version = "3.0.0.0";
        /// <summary>
        /// Read from the assembly file's last write time, not set by hand.
        /// </summary>
        public static DateTime ReleaseDate => new FileInfo(typeof(AppVersionHelper).GetAssembly().Location).LastWriteTime;
    }
}
