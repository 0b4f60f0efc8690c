/*
 * Wraps the zkemkeeper CZKEM COM object to drive the one terminal described by the Device given at
 * construction. It connects by IP and port, sets the time, opens the door, restarts or powers off,
 * and moves users, fingerprints, faces and attendance records in both directions. The public
 * methods in the IZKEM region forward straight to _czkem, and the DeviceClientBase overrides build
 * on them, passing Device.Number wherever a machine number is taken. Reads follow one pattern: a
 * Read* call loads data, then a Get* call repeats until it returns false, with each result mapped
 * to a DTO. Uploads write item by item, then call RefreshData once.
 */
using IXDELOR.ERV.Devices.Clients.Exceptions;
using System;
using System.Collections.Generic;
using IXDELOR.ERV.Devices.Dtos;
using zkemkeeper;

namespace IXDELOR.ERV.Devices.Clients
{
    /// <summary>
    /// Talks to a terminal through the zkemkeeper COM object. Each bulk operation disables the
    /// terminal, works, then re-enables it, also when an exception ends the work.
    /// </summary>
    public class ZkemDeviceClient : DeviceClientBase
    {
        /// <summary>
        /// The single COM instance created in the constructor; every forwarder and Disconnect go
        /// through it, so all calls on this client share its connection.
        /// </summary>
        private readonly CZKEM _czkem;

        #region IZKEM
        /// <summary>
        /// These auto-properties keep their own values in this class and are not forwarded to
        /// _czkem; the overrides below use Device.Number rather than MachineNumber.
        /// </summary>
        public bool ReadMark { get; set; }
        public int CommPort { get; set; }
        public int ConvertBIG5 { get; set; }
        public int BASE64 { get; set; }
        public uint PIN2 { get; set; }
        public int AccGroup { get; set; }
        public int PINWidth { get; }
        public int MachineNumber { get; set; }
        public int SSRPin { get; }
        public int PullMode { get; set; }

        /// <summary>
        /// Each method in this region returns the COM call's bool as is and passes out and ref
        /// arguments straight through, with no checks or translation.
        /// </summary>
        public bool Connect_Net(string IPAdd, int Port)
        {
            return _czkem.Connect_Net(IPAdd, Port);
        }

        public bool SetDeviceTime(int dwMachineNumber)
        {
            return _czkem.SetDeviceTime(dwMachineNumber);
        }

        public bool ACUnlock(int dwMachineNumber, int Delay)
        {
            return _czkem.ACUnlock(dwMachineNumber, Delay);
        }

        public bool RestartDevice(int dwMachineNumber)
        {
            return _czkem.RestartDevice(dwMachineNumber);
        }

        public bool PowerOffDevice(int dwMachineNumber)
        {
            return _czkem.PowerOffDevice(dwMachineNumber);
        }

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            return _czkem.EnableDevice(dwMachineNumber, bFlag);
        }

        public bool GetProductCode(int dwMachineNumber, out string lpszProductCode)
        {
            return _czkem.GetProductCode(dwMachineNumber, out lpszProductCode);
        }

        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber)
        {
            return _czkem.GetSerialNumber(dwMachineNumber, out dwSerialNumber);
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            return _czkem.GetFirmwareVersion(dwMachineNumber, ref strVersion);
        }

        public bool GetSDKVersion(ref string strVersion)
        {
            return _czkem.GetSDKVersion(ref strVersion);
        }

        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            return _czkem.GetDeviceStatus(dwMachineNumber, dwStatus, ref dwValue);
        }

        public bool ReadAllUserID(int dwMachineNumber)
        {
            return _czkem.ReadAllUserID(dwMachineNumber);
        }

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name,
            out string Password, out int Privilege, out bool Enabled)
        {
            return _czkem.SSR_GetAllUserInfo(dwMachineNumber, out dwEnrollNumber, out Name, out Password, out Privilege,
                out Enabled);
        }

        public bool GetStrCardNumber(out string ACardNumber)
        {
            return _czkem.GetStrCardNumber(out ACardNumber);
        }

        public bool ReadAllTemplate(int dwMachineNumber)
        {
            return _czkem.ReadAllTemplate(dwMachineNumber);
        }

        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag,
            out string TmpData, out int TmpLength)
        {
            return _czkem.GetUserTmpExStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, out Flag, out TmpData,
                out TmpLength);
        }

        public bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData,
            ref int TmpLength)
        {
            return _czkem.GetUserFaceStr(dwMachineNumber, dwEnrollNumber, dwFaceIndex, ref TmpData, ref TmpLength);
        }

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password,
            int Privilege, bool Enabled)
        {
            return _czkem.SSR_SetUserInfo(dwMachineNumber, dwEnrollNumber, Name, Password, Privilege, Enabled);
        }

        public bool SetStrCardNumber(string ACardNumber)
        {
            return _czkem.SetStrCardNumber(ACardNumber);
        }

        public bool RefreshData(int dwMachineNumber)
        {
            return _czkem.RefreshData(dwMachineNumber);
        }

        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag,
            string TmpData)
        {
            return _czkem.SetUserTmpExStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, Flag, TmpData);
        }

        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData,
            int TmpLength)
        {
            return _czkem.SetUserFaceStr(dwMachineNumber, dwEnrollNumber, dwFaceIndex, TmpData, TmpLength);
        }

        public bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            return _czkem.SSR_DeleteEnrollData(dwMachineNumber, dwEnrollNumber, dwBackupNumber);
        }

        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            return _czkem.ReadGeneralLogData(dwMachineNumber);
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode,
            out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute,
            out int dwSecond, ref int dwWorkCode)
        {
            return _czkem.SSR_GetGeneralLogData(dwMachineNumber, out dwEnrollNumber, out dwVerifyMode, out dwInOutMode,
                out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode);
        }
        #endregion

        /// <summary>
        /// A new COM object is created for every client; the Device, held by the base class,
        /// supplies the address, port, machine number and model used below.
        /// </summary>
        public ZkemDeviceClient(Device device) : base(device)
        {
            _czkem = new CZKEMClass();
        }

        public override bool Connect()
        {
            // The result is stored before the check, so on failure IsConnected is false and
            // DeviceConnectionException is thrown instead of returning false; true is the only
            // value this method returns.
            IsConnected = Connect_Net(Device.IpAddress, Device.Port);
            if (!IsConnected)
            {
                throw new DeviceConnectionException();
            }

            return IsConnected;
        }

        /// <summary>
        /// SetDeviceTime gets no time argument here; the machine number is its only input.
        /// </summary>
        public override bool SynchronizeTime()
        {
            return SetDeviceTime(Device.Number);
        }

        public override bool OpenDoor()
        {
            // The delay passed to ACUnlock is fixed at 5 for every door opening.
            return ACUnlock(Device.Number, 5);
        }

        public override bool Reset()
        {
            return RestartDevice(Device.Number);
        }

        public override bool PowerOff()
        {
            return PowerOffDevice(Device.Number);
        }

        /// <summary>
        /// Disable and Enable bracket every bulk read and write below, and those callers ignore the
        /// returned bool, so a failed disable does not stop the work that follows.
        /// </summary>
        public override bool Disable()
        {
            return EnableDevice(Device.Number, false);
        }

        public override bool Enable()
        {
            return EnableDevice(Device.Number, true);
        }

        /// <summary>
        /// Fills the DTO from four string reads and eight numbered status queries, ignoring each
        /// call's bool result; every status query writes into the same dwValue, and each field
        /// takes whatever dwValue holds right after its own call.
        /// </summary>
        public override DeviceInformationDto GetDeviceInformation()
        {
            var deviceInformationDto = new DeviceInformationDto();
            var dwValue = 0;
            var lpszProductCode = string.Empty;

            // The out string from GetProductCode is reused as the buffer for the serial number and
            // then, emptied, for both version strings.
            GetProductCode(Device.Number, out lpszProductCode);
            deviceInformationDto.Model = lpszProductCode;

            GetSerialNumber(Device.Number, out lpszProductCode);
            deviceInformationDto.SerialNumber = lpszProductCode;

            // GetFirmwareVersion and GetSDKVersion take the string by ref, so it is emptied first;
            // a failed read leaves no serial number in its field.
            lpszProductCode = string.Empty;
            GetFirmwareVersion(Device.Number, ref lpszProductCode);
            deviceInformationDto.FirmwareVersion = lpszProductCode;

            lpszProductCode = string.Empty;
            GetSDKVersion(ref lpszProductCode);
            deviceInformationDto.SdkVersion = lpszProductCode;

            //UserCapacity
            GetDeviceStatus(Device.Number, 8, ref dwValue);
            deviceInformationDto.UserCapacity = dwValue;

            //UserCount
            GetDeviceStatus(Device.Number, 2, ref dwValue);
            deviceInformationDto.UserCount = dwValue;

            //RecordCapacity
            GetDeviceStatus(Device.Number, 9, ref dwValue);
            deviceInformationDto.RecordCapacity = dwValue;

            //RecordCount
            GetDeviceStatus(Device.Number, 6, ref dwValue);
            deviceInformationDto.RecordCount = dwValue;

            //FingerprintCapacity
            GetDeviceStatus(Device.Number, 7, ref dwValue);
            deviceInformationDto.FingerprintCapacity = dwValue;

            //FingerprintCount
            GetDeviceStatus(Device.Number, 3, ref dwValue);
            deviceInformationDto.FingerprintCount = dwValue;

            //FaceCapacity
            GetDeviceStatus(Device.Number, 22, ref dwValue);
            deviceInformationDto.FaceCapacity = dwValue;

            //FaceCount
            GetDeviceStatus(Device.Number, 21, ref dwValue);
            deviceInformationDto.FaceCount = dwValue;

            return deviceInformationDto;
        }

        /// <summary>
        /// Disables the terminal, loads the user list with ReadAllUserID, then takes one user per
        /// SSR_GetAllUserInfo call until it returns false. For example, enroll number "42" with
        /// card "0" and privilege 3 becomes Number 42, CardNumber "" and IsDeviceAdministrator
        /// true.
        /// </summary>
        public override IEnumerable<DeviceUserDto> GetUsers()
        {
            var userList = new List<DeviceUserDto>();

            Disable();
            try
            {
                ReadAllUserID(Device.Number);
                while (SSR_GetAllUserInfo(Device.Number, out var dwEnrollNumber, out var Name, out var Password,
                           out var Privilege, out var Enabled))
                {
                    // Throws on an enroll number that is not a plain integer or is beyond Int32. The
                    // exception ends the read, and the terminal is enabled again.
                    var number = Convert.ToInt32(dwEnrollNumber);

                    // Called straight after SSR_GetAllUserInfo so that the card read belongs to
                    // the user just returned; a card of "0" is stored as an empty string below.
                    GetStrCardNumber(out string cardNumber);

                    userList.Add(new DeviceUserDto
                    {
                        Number = number,
                        Name = Name,
                        Password = Password,
                        CardNumber = cardNumber == "0" ? "" : cardNumber,
                        // Administrators are uploaded with privilege 3.
                        IsDeviceAdministrator = Privilege == 3
                    });
                }
            }
            finally
            {
                Enable();
            }

            return userList;
        }

        /// <summary>
        /// Writes each user with Enabled fixed to true and privilege 3 for administrators or 0
        /// otherwise; a user with Number 7 goes out as enroll number "7". A false write clears
        /// success, but the loop goes on, so the result is false if any user failed. RefreshData's
        /// own result does not change success, and an empty list returns true.
        /// </summary>
        public override bool UploadUsers(List<DeviceUserDto> users)
        {
            var success = true;

            Disable();
            try
            {
                foreach (DeviceUserDto user in users)
                {
                    string dwEnrollNumber = user.Number.ToString();
                    string Name = user.Name;
                    string Password = user.Password;
                    string CardNumber = user.CardNumber;
                    int Privilege = user.IsDeviceAdministrator ? 3 : 0;
                    bool Enabled = true;

                    // The card set by SetStrCardNumber goes to the user that the next SSR_SetUserInfo
                    // writes, so it is set first; success is cleared when the user is not written.
                    SetStrCardNumber(CardNumber);
                    if (!SSR_SetUserInfo(Device.Number, dwEnrollNumber, Name, Password, Privilege, Enabled))
                    {
                        success = false;
                    }
                }

                RefreshData(Device.Number);
            }
            finally
            {
                Enable();
            }

            return success;
        }

        /// <summary>
        /// Deletes each enroll number with backup number 12, the same for every user. One failed
        /// delete sets success to false without stopping the rest, and RefreshData runs once after
        /// the loop.
        /// </summary>
        public override bool DeleteUsers(List<int> userNumbers)
        {
            var success = true;

            Disable();
            try
            {
                foreach (var userNumber in userNumbers)
                {
                    var dwEnrollNumber = userNumber.ToString();
                    var dwBackupNumber = 12;

                    if (!SSR_DeleteEnrollData(Device.Number, dwEnrollNumber, dwBackupNumber))
                    {
                        success = false;
                    }
                }

                RefreshData(Device.Number);
            }
            finally
            {
                Enable();
            }

            return success;
        }

        /// <summary>
        /// Probes finger indices 0 through 9 for each user, so a user yields up to ten DTOs, one
        /// per index whose GetUserTmpExStr returns true. As in GetUsers, Convert.ToInt32 throws on
        /// an enroll number that is not an integer, ending the read with the terminal enabled
        /// again.
        /// </summary>
        public override IEnumerable<DeviceFingerprintDto> GetFingerprints()
        {
            var fingerprints =
                new List<DeviceFingerprintDto>();

            Disable();
            try
            {
                // Both loads run before the loop: the users for SSR_GetAllUserInfo to walk, and
                // the templates for GetUserTmpExStr to read.
                ReadAllUserID(Device.Number);
                ReadAllTemplate(Device.Number);

                while (SSR_GetAllUserInfo(Device.Number, out var dwEnrollNumber, out var Name, out var Password,
                           out var Privilege, out var Enabled))
                {
                    for (var fingerprintNumber = 0; fingerprintNumber < 10; fingerprintNumber++)
                    {
                        if (GetUserTmpExStr(Device.Number, dwEnrollNumber, fingerprintNumber, out int flag,
                                out string sTmpData, out int tmpLength))
                        {
                            fingerprints.Add(new DeviceFingerprintDto
                            {
                                UserNumber = Convert.ToInt32(dwEnrollNumber),
                                UserName = Name,
                                FingerprintNumber = fingerprintNumber,
                                Template = sTmpData,
                                DeviceModel = Device.DeviceModel
                            });
                        }
                    }
                }
            }
            finally
            {
                Enable();
            }

            return fingerprints;
        }

        /// <summary>
        /// Sends each template with flag 1 to the finger index held in its DTO. A false write
        /// clears success while the rest are still sent, and RefreshData runs once at the end.
        /// </summary>
        public override bool UploadFingerprints(List<DeviceFingerprintDto> fingerprints)
        {
            var success = true;

            Disable();
            try
            {
                foreach (DeviceFingerprintDto fingerprint in fingerprints)
                {
                    string dwEnrollNumber = fingerprint.UserNumber.ToString();
                    int dwFingerIndex = fingerprint.FingerprintNumber;
                    string TmpData = fingerprint.Template;
                    int Flag = 1;

                    if (!SetUserTmpExStr(Device.Number, dwEnrollNumber, dwFingerIndex, Flag, TmpData))
                    {
                        success = false;
                    }
                }

                RefreshData(Device.Number);
            }
            finally
            {
                Enable();
            }

            return success;
        }

        /// <summary>
        /// Only face index 50 is queried, so each user yields at most one face DTO, and FaceNumber
        /// is always 50.
        /// </summary>
        public override IEnumerable<DeviceFaceDto> GetFaces()
        {
            var faceList = new List<DeviceFaceDto>();

            const int faceNumber = 50;
            // Declared outside the loop and passed by ref, so each GetUserFaceStr call starts from
            // the values left by the previous user's call.
            var template = "";
            var templateLength = 0;

            Disable();
            try
            {
                ReadAllUserID(Device.Number);
                while (SSR_GetAllUserInfo(Device.Number, out var dwEnrollNumber, out var Name, out var Password,
                           out var Privilege, out var Enabled))
                {
                    if (GetUserFaceStr(Device.Number, dwEnrollNumber, faceNumber, ref template, ref templateLength))
                    {
                        faceList.Add(new DeviceFaceDto
                        {
                            UserNumber = Convert.ToInt32(dwEnrollNumber),
                            UserName = Name,
                            FaceNumber = faceNumber,
                            Template = template,
                            DeviceModel = Device.DeviceModel
                        });
                    }
                }
            }
            finally
            {
                Enable();
            }

            return faceList;
        }

        /// <summary>
        /// Writes each face under its own FaceNumber. Failed writes clear success without stopping
        /// the loop, and RefreshData follows the last write.
        /// </summary>
        public override bool UploadFaces(List<DeviceFaceDto> faces)
        {
            var success = true;

            Disable();
            try
            {
                foreach (DeviceFaceDto face in faces)
                {
                    string dwEnrollNumber = face.UserNumber.ToString();
                    int dwFaceIndex = face.FaceNumber;
                    string TmpData = face.Template;
                    // The length sent is the string's character count. A null Template throws here,
                    // before any later face is uploaded, and the terminal is enabled again.
                    int TmpLength = face.Template.Length;

                    if (!SetUserFaceStr(Device.Number, dwEnrollNumber, dwFaceIndex, TmpData, TmpLength))
                    {
                        success = false;
                    }
                }

                RefreshData(Device.Number);
            }
            finally
            {
                Enable();
            }

            return success;
        }

        /// <summary>
        /// Returns an empty list when ReadGeneralLogData fails; otherwise each
        /// SSR_GetGeneralLogData call yields one record until it returns false.
        /// </summary>
        public override IEnumerable<DeviceRecordDto> DownloadRecords()
        {
            var records = new List<DeviceRecordDto>();

            Disable();
            try
            {
                if (ReadGeneralLogData(Device.Number))
                {
                    // Passed by ref on every call, so the value left after each call is copied
                    // into that record and becomes the starting value of the next call.
                    var workingPassword = 0;

                    while (SSR_GetGeneralLogData(Device.Number, out var dwEnrollNumber, out int dwVerifyMode,
                               out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour,
                               out int dwMinute, out int dwSecond, ref workingPassword))
                    {
                        // The six date parts build a DateTime, which throws
                        // ArgumentOutOfRangeException for an impossible value such as month 0.
                        // That exception, like one from a non-integer enroll number, ends the
                        // download without returning the records gathered so far, while the
                        // finally block still enables the terminal.
                        records.Add(new DeviceRecordDto
                        {
                            UserNumber = Convert.ToInt32(dwEnrollNumber),
                            SignInMethod = dwVerifyMode,
                            AttendanceStatus = dwInOutMode,
                            WorkingPassword = workingPassword,
                            Date = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond)
                        });
                    }
                }
            }
            finally
            {
                Enable();
            }

            return records;
        }

        /// <summary>
        /// Acts only when IsConnected is true, so a second call or a call after a failed Connect
        /// does nothing; the flag is cleared after the COM disconnect.
        /// </summary>
        public override void Disconnect()
        {
            if (IsConnected)
            {
                _czkem.Disconnect();
                IsConnected = false;
            }
        }
    }
}
