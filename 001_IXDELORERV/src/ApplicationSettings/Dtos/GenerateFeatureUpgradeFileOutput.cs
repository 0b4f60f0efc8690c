/*
 * Pairs the upgrade file's download name with its content stream.
 */
using System.IO;

namespace IXDELOR.ERV.ApplicationSettings.Dtos
{
    public class GenerateFeatureUpgradeFileOutput
    {
        public string FileName { get; set; }

        public Stream Stream { get; set; }
    }
}
