/*
 * Names the device that RecordAppService.DownloadRecords imports punches from.
 */
namespace IXDELOR.ERV.Records.Dtos
{
    public class DownloadRecordsInput
    {
        public int DeviceId { get; set; }
    }
}
