/*
 * Holds the raw bytes of an uploaded upgrade file.
 */
namespace IXDELOR.ERV.ApplicationSettings.Dtos
{
    public class ProcessUpgradeFileInput
    {
        public byte[] Bytes { get; set; }
    }
}
