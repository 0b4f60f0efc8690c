/*
 * Manages devices and their per-device attendance-status mappings in the database, and relays
 * commands and data transfers to physical devices through clients built on each call. Create and
 * Update map the input to a Device, check number uniqueness in Validate, then write the device and
 * its status rows; Update reconciles the stored statuses against the input by
 * DeviceModelAttendanceStatusId. Every device-facing method gets its client from GetDeviceClient.
 * Most of them wrap the client call in Connect and a Disconnect in finally, turning
 * DeviceConnectionException into a localized UserFriendlyException. SynchronizeDeviceInformation
 * also upserts what it reads as a DeviceInformation row keyed by DeviceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Abp.Application.Features;
using Abp.Application.Services.Dto;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Extensions;
using Abp.Runtime.Security;
using Abp.Threading.Timers;
using Abp.UI;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Common;
using IXDELOR.ERV.Devices.Clients;
using IXDELOR.ERV.Devices.Clients.Exceptions;
using IXDELOR.ERV.Devices.Dtos;
using Microsoft.EntityFrameworkCore;

namespace IXDELOR.ERV.Devices
{
    public class DeviceAppService : ERVAppServiceBase, IDeviceAppService
    {
        /// <summary>
        /// Injected repositories are the only state, so each call works just from the database and
        /// its own arguments.
        /// </summary>
        private readonly IRepository<Device> _deviceRepository;
        private readonly IRepository<DeviceInformation> _deviceInformationRepository;
        private readonly IRepository<DeviceModelAttendanceStatus> _deviceModelAttendanceStatusRepository;
        private readonly IRepository<DeviceAttendanceStatus> _deviceAttendanceStatusRepository;

        public DeviceAppService(IRepository<Device> deviceRepository,
            IRepository<DeviceInformation> deviceInformationRepository,
            IRepository<DeviceModelAttendanceStatus> deviceModelAttendanceStatusRepository,
            IRepository<DeviceAttendanceStatus> deviceAttendanceStatusRepository)
        {
            _deviceRepository = deviceRepository;
            _deviceInformationRepository = deviceInformationRepository;
            _deviceModelAttendanceStatusRepository = deviceModelAttendanceStatusRepository;
            _deviceAttendanceStatusRepository = deviceAttendanceStatusRepository;
        }

        /// <summary>
        /// Loads every device and maps each to DeviceDto; the input has no members and is not read.
        /// </summary>
        public List<DeviceDto> GetDevices(GetDevicesInput input)
        {
            var devices = _deviceRepository.GetAll().ToList();

            return new List<DeviceDto>(ObjectMapper.Map<List<DeviceDto>>(devices));
        }

        /// <summary>
        /// Repository Get throws EntityNotFoundException for an unknown id, so a missing device
        /// never reaches the mapper.
        /// </summary>
        public DeviceDto GetDevice(int id)
        {
            var device = _deviceRepository.Get(id);
            return ObjectMapper.Map<DeviceDto>(device);
        }

        /// <summary>
        /// Returns the smallest positive number no device uses yet.
        /// </summary>
        public int GetFirstAvailableNumber()
        {
            var numbers = _deviceRepository.GetAll().Select(d => d.Number).ToList();
            // The range is produced lazily and First stops at the first gap: with numbers 1, 2 and
            // 4 in use it returns 3, and with no devices it returns 1.
            return Enumerable.Range(1, Int32.MaxValue).Except(numbers).First();
        }

        /// <summary>
        /// Supported commands depend only on the device's model, as chosen by
        /// DeviceModelCommandsFactory.
        /// </summary>
        public List<DeviceModelCommand> GetDeviceModelCommands(int deviceId)
        {
            var device = _deviceRepository.Get(deviceId);
            var factory = new DeviceModelCommandsFactory(device.DeviceModel);

            return factory.GetSupportedCommands();
        }

        public DeviceInformationDto GetDeviceInformation(int deviceId)
        {
            var device = _deviceRepository.Get(deviceId);
            // FirstOrDefault takes the first stored row for the device, or null when none has been
            // stored yet.
            var deviceInformation = _deviceInformationRepository.GetAll().FirstOrDefault(d => d.DeviceId == device.Id);

            return ObjectMapper.Map<DeviceInformationDto>(deviceInformation);
        }

        public List<DeviceModelAttendanceStatusDto> GetDeviceModelAttendanceStatuses(DeviceModel deviceModel)
        {
            // The model filter runs in the query, so only that model's status definitions are
            // loaded.
            var deviceModelAttendanceStatuses = _deviceModelAttendanceStatusRepository.GetAll().Where(s => s.DeviceModel == deviceModel).ToList();

            return ObjectMapper.Map<List<DeviceModelAttendanceStatusDto>>(deviceModelAttendanceStatuses);
        }

        public List<DeviceAttendanceStatusDto> GetDeviceAttendanceStatuses(int deviceId)
        {
            // An unknown device id yields an empty list rather than an exception.
            var deviceModelAttendanceStatuses = _deviceAttendanceStatusRepository.GetAll().Where(d => d.DeviceId == deviceId).ToList();

            return ObjectMapper.Map<List<DeviceAttendanceStatusDto>>(deviceModelAttendanceStatuses);
        }

        public void Create(CreateUpdateDeviceInput input)
        {
            var devices = _deviceRepository.GetAllList();

            // The device limit comes from the MaxDeviceCount feature as an encrypted string; it is
            // decrypted and converted to int, and a value that does not convert throws before
            // anything is written.
            var maxDeviceCountConfig = FeatureChecker.GetValue("MaxDeviceCount");
            var maxDeviceCount = SimpleStringCipher.Instance.Decrypt(maxDeviceCountConfig).To<int>();

            // Counts every stored device, so with a limit of 5 the sixth create is refused.
            if (devices.Count >= maxDeviceCount)
            {
                throw new UserFriendlyException(L("Error"), L("Feature_Validation_MaxDeviceCount", maxDeviceCount));
            }

            var device = ObjectMapper.Map<Device>(input);
            // Status entries with 0 in either id are dropped, so blank rows in the input never
            // become mappings.
            var deviceStatuses = ObjectMapper.Map<List<DeviceAttendanceStatus>>(input.DeviceStatuses).Where(d => d.AttendanceStatusId != 0 && d.DeviceModelAttendanceStatusId != 0)
                .ToList();

            // Validation runs before the insert, so a duplicate number leaves nothing written.
            Validate(device);
            var deviceId = _deviceRepository.InsertAndGetId(device);
            // The device is saved first, and its status rows are then inserted with the returned
            // deviceId.
            CurrentUnitOfWork.SaveChanges();

            foreach (var deviceStatus in deviceStatuses)
            {
                deviceStatus.DeviceId = deviceId;
                _deviceAttendanceStatusRepository.Insert(deviceStatus);
            }
        }

        public void Update(CreateUpdateDeviceInput input)
        {
            var deviceId = input.Id;
            // AsNoTracking keeps these rows out of the change tracker, so Update can later attach
            // newly mapped instances with the same keys without a tracking conflict.
            var existingDevice = _deviceRepository.GetAll().AsNoTracking().FirstOrDefault(d => d.Id == deviceId);
            var existingDeviceStatuses = _deviceAttendanceStatusRepository.GetAll().AsNoTracking().Where(d => d.DeviceId == deviceId).ToList();

            // A missing device throws before any write.
            if (existingDevice == null)
            {
                throw new EntityNotFoundException();
            }

            var device = ObjectMapper.Map<Device>(input);
            // DeviceModel and CreationTime are copied from the stored row, so an update never
            // changes the model or the creation time whatever the input holds.
            device.DeviceModel = existingDevice.DeviceModel;
            device.CreationTime = existingDevice.CreationTime;

            Validate(device);
            _deviceRepository.Update(device);

            var deviceStatuses = ObjectMapper.Map<List<DeviceAttendanceStatus>>(input.DeviceStatuses).Where(d => d.AttendanceStatusId != 0 && d.DeviceModelAttendanceStatusId != 0)
                .ToList();

            // Reconciles by DeviceModelAttendanceStatusId: with stored {A, B} and input {B, C}, A
            // is deleted, B is updated in place and C is inserted by the next loop.
            foreach (var status in existingDeviceStatuses)
            {
                var updatedStatus = deviceStatuses.FirstOrDefault(d => d.DeviceModelAttendanceStatusId == status.DeviceModelAttendanceStatusId);

                if (updatedStatus == null)
                {
                    _deviceAttendanceStatusRepository.Delete(status);
                }
                else
                {
                    // Reusing the stored Id makes Update target the existing row instead of adding
                    // a new one.
                    updatedStatus.Id = status.Id;
                    updatedStatus.DeviceId = deviceId;
                    _deviceAttendanceStatusRepository.Update(updatedStatus);
                }
            }

            foreach (var updatedStatus in deviceStatuses)
            {
                // Input entries with no stored match are new; duplicates among them are each
                // inserted.
                if (existingDeviceStatuses.All(d => d.DeviceModelAttendanceStatusId != updatedStatus.DeviceModelAttendanceStatusId))
                {
                    updatedStatus.DeviceId = deviceId;
                    _deviceAttendanceStatusRepository.Insert(updatedStatus);
                }
            }
        }

        /// <summary>
        /// Get throws for an unknown id, so deleting a missing device fails instead of doing
        /// nothing.
        /// </summary>
        public void Delete(int id)
        {
            var device = _deviceRepository.Get(id);
            _deviceRepository.Delete(device);
        }

        public bool ExecuteCommand(ExecuteCommandInput input)
        {
            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                // The int command id is cast directly to DeviceModelCommand. A false result
                // becomes a UserFriendlyException, so the method either returns true or throws.
                var result = deviceClient.ExecuteCommand((DeviceModelCommand) input.CommandId);
                if (!result)
                {
                    throw new UserFriendlyException(L("Error"), L("Validation_DeviceCommandError"));
                }
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }

            return true;
        }

        /// <summary>
        /// Reads the information from the device, stores it as the device's DeviceInformation row,
        /// inserting or replacing it, and returns what was read.
        /// </summary>
        public DeviceInformationDto SynchronizeDeviceInformation(int deviceId)
        {
            DeviceInformationDto deviceInformation;

            var deviceClient = GetDeviceClient(deviceId);
            try
            {
                deviceClient.Connect();
                deviceInformation = deviceClient.GetDeviceInformation();
                // Stamped in local server time before mapping, so both the stored row and the
                // returned DTO carry it.
                deviceInformation.LastModificationTime = DateTime.Now;
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                // Disconnect runs in finally, also when Connect or the read fails.
                deviceClient.Disconnect();
            }

            var updatedDeviceInformation = ObjectMapper.Map<DeviceInformation>(deviceInformation);
            updatedDeviceInformation.DeviceId = deviceId;

            // As in Update, AsNoTracking lets the mapped entity with the existing Id be attached
            // without clashing with a tracked copy.
            var existingDeviceInformation = _deviceInformationRepository.GetAll().AsNoTracking().FirstOrDefault(d => d.DeviceId == deviceId);

            if (existingDeviceInformation == null)
            {
                _deviceInformationRepository.Insert(updatedDeviceInformation);
            }
            else
            {
                updatedDeviceInformation.Id = existingDeviceInformation.Id;
                _deviceInformationRepository.Update(updatedDeviceInformation);
            }

            return deviceInformation;
        }

        /// <summary>
        /// Connect, read, then Disconnect in finally. Only DeviceConnectionException is turned into
        /// a UserFriendlyException; any other exception passes through unchanged.
        /// </summary>
        public IEnumerable<DeviceUserDto> DownloadUsers(DownloadUsersInput input)
        {
            IEnumerable<DeviceUserDto> users;

            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                users = deviceClient.GetUsers();
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }

            return users;
        }

        /// <summary>
        /// Same connect, read and disconnect pattern as DownloadUsers, for fingerprint templates.
        /// </summary>
        public IEnumerable<DeviceFingerprintDto> DownloadFingerprints(DownloadFingerprintsInput input)
        {
            IEnumerable<DeviceFingerprintDto> fingerprints;

            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                fingerprints = deviceClient.GetFingerprints();
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }

            return fingerprints;
        }

        /// <summary>
        /// Same pattern as DownloadUsers, for face templates.
        /// </summary>
        public IEnumerable<DeviceFaceDto> DownloadFaces(DownloadFacesInput input)
        {
            IEnumerable<DeviceFaceDto> faces;

            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                faces = deviceClient.GetFaces();
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }

            return faces;
        }

        /// <summary>
        /// Writes the given users to the device only; nothing is stored in the database here.
        /// </summary>
        public void UploadUsers(UploadUsersInput input)
        {
            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                deviceClient.UploadUsers(input.Users);
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }
        }

        /// <summary>
        /// Same pattern as UploadUsers, for fingerprint templates.
        /// </summary>
        public void UploadFingerprints(UploadFingerprintsInput input)
        {
            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                deviceClient.UploadFingerprints(input.Fingerprints);
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }
        }

        /// <summary>
        /// Same pattern as UploadUsers, for face templates.
        /// </summary>
        public void UploadFaces(UploadFacesInput input)
        {
            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                deviceClient.UploadFaces(input.Faces);
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }
        }

        /// <summary>
        /// Removes users from the device by their numbers on the device.
        /// </summary>
        public void DeleteUsers(DeleteUsersInput input)
        {
            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                deviceClient.DeleteUsers(input.UserNumbers);;
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }
        }

        /// <summary>
        /// Returns the device's attendance records without storing them in this method.
        /// </summary>
        public IEnumerable<DeviceRecordDto> DownloadRecords(DownloadDeviceRecordsInput input)
        {
            IEnumerable<DeviceRecordDto> records;

            var deviceClient = GetDeviceClient(input.DeviceId);
            try
            {
                deviceClient.Connect();
                records = deviceClient.DownloadRecords();
            }
            catch (DeviceConnectionException)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceConnectionError"));
            }
            finally
            {
                deviceClient.Disconnect();
            }


            return records;
        }

        /// <summary>
        /// Throws when another device already has this number; the Id check skips the device's own
        /// row, so an update that keeps its number passes.
        /// </summary>
        private void Validate(Device device)
        {
            //Check if another device with the same number exists.
            if (_deviceRepository.GetAll().Any(d => d.Id != device.Id && d.Number == device.Number))
            {
                throw new UserFriendlyException(L("Error"), L("Validation_DeviceNumberExists"));
            }
        }

        /// <summary>
        /// Creates a new factory and client on each call, so no client or connection is shared
        /// between calls; the factory picks the client from the loaded device.
        /// </summary>
        private DeviceClientBase GetDeviceClient(int deviceId)
        {
            var device = _deviceRepository.Get(deviceId);
            var deviceClientFactory = new DeviceClientFactory();

            return deviceClientFactory.Create(device);
        }
    }
}
