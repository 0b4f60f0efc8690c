/*
 * Declares the device service. It covers listing, reading, creating, updating and deleting
 * devices, and finding the first available device number. It also reads a model's commands and
 * attendance statuses, and a device's information and attendance statuses. Further members run
 * commands, synchronize device information, download users, fingerprints, faces and records,
 * upload users, fingerprints and faces, and delete users.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Devices.Dtos;

namespace IXDELOR.ERV.Devices
{
    public interface IDeviceAppService : IApplicationService
    {
        List<DeviceDto> GetDevices(GetDevicesInput input);

        DeviceDto GetDevice(int id);

        int GetFirstAvailableNumber();

        List<DeviceModelCommand> GetDeviceModelCommands(int deviceId);

        DeviceInformationDto GetDeviceInformation(int deviceId);

        List<DeviceModelAttendanceStatusDto> GetDeviceModelAttendanceStatuses(DeviceModel deviceModel);

        List<DeviceAttendanceStatusDto> GetDeviceAttendanceStatuses(int deviceId);

        void Create(CreateUpdateDeviceInput input);

        void Update(CreateUpdateDeviceInput input);

        void Delete(int id);

        bool ExecuteCommand(ExecuteCommandInput input);

        DeviceInformationDto SynchronizeDeviceInformation(int deviceId);

        IEnumerable<DeviceUserDto> DownloadUsers(DownloadUsersInput input);

        IEnumerable<DeviceFingerprintDto> DownloadFingerprints(DownloadFingerprintsInput input);

        IEnumerable<DeviceFaceDto> DownloadFaces(DownloadFacesInput input);

        void UploadUsers(UploadUsersInput input);

        void UploadFingerprints(UploadFingerprintsInput input);

        void UploadFaces(UploadFacesInput input);

        void DeleteUsers(DeleteUsersInput input);

        IEnumerable<DeviceRecordDto> DownloadRecords(DownloadDeviceRecordsInput input);
    }
}
