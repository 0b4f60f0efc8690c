/*
 * Every 120 seconds, asks the record service to download attendance records for each stored
 * device. DoWork runs in one unit of work and calls DownloadRecords per device in turn. A
 * UserFriendlyException from one device is logged and the loop goes on to the next, while any
 * other exception ends that run.
 */
using Abp.Dependency;
using Abp.Domain.Uow;
using Abp.Extensions;
using Abp.Threading.BackgroundWorkers;
using Abp.Threading.Timers;
using Abp.UI;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Records.Dtos;

namespace IXDELOR.ERV.Devices.Workers
{
    public class DownloadDeviceRecordsWorker : PeriodicBackgroundWorkerBase, ISingletonDependency
    {
        private readonly IDeviceAppService _deviceAppService;
        private readonly IRecordAppService _recordAppService;

        public DownloadDeviceRecordsWorker(AbpTimer timer, IDeviceAppService deviceAppService, IRecordAppService recordAppService) : base(timer)
        {
            _deviceAppService = deviceAppService;
            _recordAppService = recordAppService;

            // The period is in milliseconds.
            Timer.Period = 120000; //120 sec
        }
        
        [UnitOfWork]
        protected override void DoWork()
        {
            var devices = _deviceAppService.GetDevices(new GetDevicesInput());
            foreach (var device in devices)
            {
                try
                {
                    _recordAppService.DownloadRecords(new DownloadRecordsInput{DeviceId = device.Id});
                }
                catch (UserFriendlyException e)
                {
                    Logger.Error(e.Details);
                }
            }
        }
    }
}
