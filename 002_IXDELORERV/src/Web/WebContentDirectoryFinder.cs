/*
 * Finds the web project's content root on disk. It first looks for a wwwroot folder beside the
 * core assembly. If there is none, it climbs parent folders to the one holding IXDELOR.ERV.sln and
 * picks the Web.Mvc project, then Web.Host.
 */
using System;
using System.IO;
using System.Linq;
using Abp.Dependency;
using Abp.Reflection.Extensions;

namespace IXDELOR.ERV.Web
{
    public static class WebContentDirectoryFinder
    {
        /// <summary>
        /// Uses the folder holding wwwroot beside the Core assembly when present. Otherwise walks
        /// up to the folder with IXDELOR.ERV.sln and takes the Web.Mvc project, then Web.Host.
        /// Throws if none is found.
        /// </summary>
        public static string CalculateContentRootFolder()
        {
            var coreAssemblyDirectoryPath = Path.GetDirectoryName(typeof(ERVCoreModule).GetAssembly().Location);
            // Path.GetDirectoryName returns null when the location is a root path.
            if (coreAssemblyDirectoryPath == null)
            {
                throw new Exception("Could not find location of IXDELOR.ERV.Core assembly!");
            }

            var wwwrootFolder = Path.Combine(coreAssemblyDirectoryPath, "wwwroot");
            if (Directory.Exists(wwwrootFolder))
            {
                // Removing "wwwroot" keeps the trailing separator, so "/app/bin/wwwroot" becomes
                // "/app/bin/".
                return wwwrootFolder.Replace("wwwroot", "");
            }

            var directoryInfo = new DirectoryInfo(coreAssemblyDirectoryPath);
            while (!DirectoryContains(directoryInfo.FullName, "IXDELOR.ERV.sln"))
            {
                // The climb stops with an exception once the filesystem root is passed without
                // finding the solution file.
                if (directoryInfo.Parent == null)
                {
                    throw new Exception("Could not find content root folder!");
                }

                directoryInfo = directoryInfo.Parent;
            }

            var webMvcFolder = Path.Combine(directoryInfo.FullName, "src", "IXDELOR.ERV.Web.Mvc");
            // Web.Mvc is checked first, so it is chosen when both projects exist.
            if (Directory.Exists(webMvcFolder))
            {
                return webMvcFolder;
            }

            var webHostFolder = Path.Combine(directoryInfo.FullName, "src", "IXDELOR.ERV.Web.Host");
            if (Directory.Exists(webHostFolder))
            {
                return webHostFolder;
            }

            throw new Exception("Could not find root folder of the web project!");
        }

        private static bool DirectoryContains(string directory, string fileName)
        {
            // Only files directly in the folder are checked, and names must match exactly,
            // including case.
            return Directory.GetFiles(directory).Any(filePath => string.Equals(Path.GetFileName(filePath), fileName));
        }
    }
}
