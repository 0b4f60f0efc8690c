// Stands in for the vendor's zkemkeeper COM SDK of ZKTeco attendance terminals. It is NOT the real
// device or SDK: an in-memory terminal per address:port whose state lives in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace zkemkeeper
{
    /// <summary>
    /// Stand-in terminal. One JSON file per terminal, &lt;ZKEM_STANDIN_DIR&gt;/&lt;a.b.c.d&gt;_&lt;port&gt;.json
    /// (folder default: &lt;temp&gt;/zkem-standin; created when missing). The file is created empty on the
    /// first connect, read again before every read pass (ReadAllUserID, ReadAllTemplate,
    /// ReadGeneralLogData, GetDeviceStatus) and re-read, changed and written back on every change, so
    /// uploads survive restarts and records written into the file by a test or a person are downloaded.
    /// Shape (every list and field optional; entries without EnrollNumber are ignored):
    /// <code>
    /// {
    ///   "Users":        [ { "EnrollNumber": "1", "Name": "Ana", "Password": "", "Privilege": 0,
    ///                       "Enabled": true, "CardNumber": "" } ],
    ///   "Fingerprints": [ { "EnrollNumber": "1", "FingerIndex": 0, "Flag": 1, "Template": "..." } ],
    ///   "Faces":        [ { "EnrollNumber": "1", "FaceIndex": 50, "Template": "...", "Length": 3 } ],
    ///   "Records":      [ { "EnrollNumber": "1", "VerifyMode": 1, "InOutMode": 0, "WorkCode": 0,
    ///                       "Time": "2024-05-06T07:58:12" } ]
    /// }
    /// </code>
    /// Privilege 3 = administrator, 0 = user. CardNumber "" = no card. Time is the terminal's local
    /// clock without offset. Records are never deleted by downloading; they are reported in file order.
    /// One instance serves one connection at a time and is not meant for use from several threads.
    /// </summary>
    public class CZKEMClass : CZKEM
    {
        private const int UserCapacity = 3000, FingerprintCapacity = 3000, RecordCapacity = 100000, FaceCapacity = 400;
        private const int DeleteWholeUser = 12;

        private string _file;
        private string _serialNumber;
        private StandInState _state;

        private List<StandInUser> _userBuffer;
        private int _userCursor;
        private StandInUser _lastReadUser;
        private string _pendingCardNumber;
        private List<StandInRecord> _logBuffer;
        private int _logCursor;

        private bool Connected => _state != null;

        public bool Connect_Net(string IPAdd, int Port)
        {
            Disconnect();
            if (!StandInStore.TryNormalizeAddress(IPAdd, out var address) || Port < 1 || Port > 65535) return false;
            try
            {
                var file = StandInStore.FilePath(address, Port);
                // Creates the folder and the file of a new terminal so its shape can be seen and edited.
                var state = StandInStore.Update(file, s => !File.Exists(file), out _);
                _file = file;
                _serialNumber = "STANDIN-" + address + "-" + Port;
                _state = state;
                return true;
            }
            catch (Exception e) when (IsStoreFailure(e))
            {
                // An unreadable folder or a malformed file makes the terminal unreachable.
                return false;
            }
        }

        public void Disconnect()
        {
            _file = null;
            _serialNumber = null;
            _state = null;
            _userBuffer = null;
            _lastReadUser = null;
            _pendingCardNumber = null;
            _logBuffer = null;
        }

        public bool SetDeviceTime(int dwMachineNumber) => Connected;
        public bool ACUnlock(int dwMachineNumber, int Delay) => Connected;
        public bool RestartDevice(int dwMachineNumber) => Connected;
        public bool PowerOffDevice(int dwMachineNumber) => Connected;
        public bool EnableDevice(int dwMachineNumber, bool bFlag) => Connected;
        public bool RefreshData(int dwMachineNumber) => Connected;

        public bool GetProductCode(int dwMachineNumber, out string lpszProductCode)
        {
            lpszProductCode = Connected ? "ZKTeco terminal stand-in" : "";
            return Connected;
        }

        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber)
        {
            dwSerialNumber = Connected ? _serialNumber : "";
            return Connected;
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            if (Connected) strVersion = "Ver 1.0.0 stand-in";
            return Connected;
        }

        public bool GetSDKVersion(ref string strVersion)
        {
            if (Connected) strVersion = "zkemkeeper stand-in 1.0";
            return Connected;
        }

        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (!Reload()) return false;
            int? value = dwStatus switch
            {
                2 => _state.Users.Count,
                3 => _state.Fingerprints.Count,
                6 => _state.Records.Count,
                7 => FingerprintCapacity,
                8 => UserCapacity,
                9 => RecordCapacity,
                21 => _state.Faces.Count,
                22 => FaceCapacity,
                _ => null
            };
            if (value == null) return false;
            dwValue = value.Value;
            return true;
        }

        public bool ReadAllUserID(int dwMachineNumber)
        {
            if (!Reload()) return false;
            _userBuffer = _state.Users.ToList();
            _userCursor = 0;
            _lastReadUser = null;
            return true;
        }

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name,
            out string Password, out int Privilege, out bool Enabled)
        {
            dwEnrollNumber = ""; Name = ""; Password = ""; Privilege = 0; Enabled = false;
            _lastReadUser = null;
            if (!Connected || _userBuffer == null || _userCursor >= _userBuffer.Count) return false;
            var user = _lastReadUser = _userBuffer[_userCursor++];
            dwEnrollNumber = user.EnrollNumber;
            Name = user.Name;
            Password = user.Password;
            Privilege = user.Privilege;
            Enabled = user.Enabled;
            return true;
        }

        public bool GetStrCardNumber(out string ACardNumber)
        {
            ACardNumber = Connected && !string.IsNullOrEmpty(_lastReadUser?.CardNumber) ? _lastReadUser.CardNumber : "0";
            return Connected;
        }

        /// <summary>
        /// Writes the user; a card set by SetStrCardNumber since the last write on this connection
        /// goes to this user ("" and "0" clear the card), otherwise the user's card stays.
        /// </summary>
        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password,
            int Privilege, bool Enabled)
        {
            var card = _pendingCardNumber;
            _pendingCardNumber = null;
            if (!IsEnrollNumber(dwEnrollNumber)) return false;
            return Change(s =>
            {
                var user = s.Users.FirstOrDefault(u => u.EnrollNumber == dwEnrollNumber);
                if (user == null) s.Users.Add(user = new StandInUser { EnrollNumber = dwEnrollNumber });
                user.Name = Name ?? "";
                user.Password = Password ?? "";
                user.Privilege = Privilege;
                user.Enabled = Enabled;
                if (card != null) user.CardNumber = card == "0" ? "" : card;
                return true;
            });
        }

        /// <summary>Keeps the card for the user that the next SSR_SetUserInfo writes.</summary>
        public bool SetStrCardNumber(string ACardNumber)
        {
            if (!Connected) return false;
            _pendingCardNumber = (ACardNumber ?? "").Trim();
            return true;
        }

        /// <summary>Backup number 12 deletes the user with all templates; 0-9 delete that finger.</summary>
        public bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            if (!IsEnrollNumber(dwEnrollNumber)) return false;
            if (dwBackupNumber == DeleteWholeUser)
            {
                return Change(s =>
                {
                    if (s.Users.RemoveAll(u => u.EnrollNumber == dwEnrollNumber) == 0) return false;
                    s.Fingerprints.RemoveAll(f => f.EnrollNumber == dwEnrollNumber);
                    s.Faces.RemoveAll(f => f.EnrollNumber == dwEnrollNumber);
                    return true;
                });
            }
            if (dwBackupNumber >= 0 && dwBackupNumber <= 9)
            {
                return Change(s => s.Fingerprints.RemoveAll(f =>
                    f.EnrollNumber == dwEnrollNumber && f.FingerIndex == dwBackupNumber) > 0);
            }
            return false;
        }

        public bool ReadAllTemplate(int dwMachineNumber) => Reload();

        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag,
            out string TmpData, out int TmpLength)
        {
            Flag = 0; TmpData = ""; TmpLength = 0;
            var template = _state?.Fingerprints.FirstOrDefault(f =>
                f.EnrollNumber == dwEnrollNumber && f.FingerIndex == dwFingerIndex && !string.IsNullOrEmpty(f.Template));
            if (template == null) return false;
            Flag = template.Flag;
            TmpData = template.Template;
            TmpLength = template.Template.Length;
            return true;
        }

        /// <summary>Stores a finger template (index 0-9) of an existing user; false for an unknown user.</summary>
        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag,
            string TmpData)
        {
            if (!IsEnrollNumber(dwEnrollNumber) || dwFingerIndex < 0 || dwFingerIndex > 9 || string.IsNullOrEmpty(TmpData)) return false;
            return Change(s =>
            {
                if (!s.Users.Any(u => u.EnrollNumber == dwEnrollNumber)) return false;
                s.Fingerprints.RemoveAll(f => f.EnrollNumber == dwEnrollNumber && f.FingerIndex == dwFingerIndex);
                s.Fingerprints.Add(new StandInFingerprint
                {
                    EnrollNumber = dwEnrollNumber, FingerIndex = dwFingerIndex, Flag = Flag, Template = TmpData
                });
                return true;
            });
        }

        /// <summary>Leaves TmpData and TmpLength unchanged when the face is absent.</summary>
        public bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData,
            ref int TmpLength)
        {
            var face = _state?.Faces.FirstOrDefault(f =>
                f.EnrollNumber == dwEnrollNumber && f.FaceIndex == dwFaceIndex && !string.IsNullOrEmpty(f.Template));
            if (face == null) return false;
            TmpData = face.Template;
            TmpLength = face.Length > 0 ? face.Length : face.Template.Length;
            return true;
        }

        /// <summary>Stores a face template of an existing user; false for an unknown user.</summary>
        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData,
            int TmpLength)
        {
            if (!IsEnrollNumber(dwEnrollNumber) || dwFaceIndex < 0 || string.IsNullOrEmpty(TmpData)) return false;
            return Change(s =>
            {
                if (!s.Users.Any(u => u.EnrollNumber == dwEnrollNumber)) return false;
                s.Faces.RemoveAll(f => f.EnrollNumber == dwEnrollNumber && f.FaceIndex == dwFaceIndex);
                s.Faces.Add(new StandInFace
                {
                    EnrollNumber = dwEnrollNumber, FaceIndex = dwFaceIndex, Template = TmpData,
                    Length = TmpLength > 0 ? TmpLength : TmpData.Length
                });
                return true;
            });
        }

        /// <summary>True when the log holds records; prepares SSR_GetGeneralLogData to yield them in order.</summary>
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            _logBuffer = null;
            if (!Reload()) return false;
            _logBuffer = _state.Records.ToList();
            _logCursor = 0;
            return _logBuffer.Count > 0;
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode,
            out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute,
            out int dwSecond, ref int dwWorkCode)
        {
            dwEnrollNumber = ""; dwVerifyMode = 0; dwInOutMode = 0;
            dwYear = 0; dwMonth = 0; dwDay = 0; dwHour = 0; dwMinute = 0; dwSecond = 0;
            if (!Connected || _logBuffer == null || _logCursor >= _logBuffer.Count) return false;
            var record = _logBuffer[_logCursor++];
            dwEnrollNumber = record.EnrollNumber;
            dwVerifyMode = record.VerifyMode;
            dwInOutMode = record.InOutMode;
            dwYear = record.Time.Year; dwMonth = record.Time.Month; dwDay = record.Time.Day;
            dwHour = record.Time.Hour; dwMinute = record.Time.Minute; dwSecond = record.Time.Second;
            dwWorkCode = record.WorkCode;
            return true;
        }

        private static bool IsEnrollNumber(string value) =>
            !string.IsNullOrEmpty(value) && value.Length <= 24 && !value.Any(char.IsWhiteSpace);

        private static bool IsStoreFailure(Exception e) =>
            e is IOException || e is UnauthorizedAccessException || e is JsonException || e is ArgumentException
            || e is NotSupportedException;

        /// <summary>Re-reads the terminal's file; false while not connected or when the file cannot be read.</summary>
        private bool Reload()
        {
            if (!Connected) return false;
            try
            {
                _state = StandInStore.Load(_file);
                return true;
            }
            catch (Exception e) when (IsStoreFailure(e))
            {
                return false;
            }
        }

        /// <summary>Re-reads the file, applies change and saves when it returns true, under the file's lock.</summary>
        private bool Change(Func<StandInState, bool> change)
        {
            if (!Connected) return false;
            try
            {
                _state = StandInStore.Update(_file, change, out var changed);
                return changed;
            }
            catch (Exception e) when (IsStoreFailure(e))
            {
                return false;
            }
        }
    }
}
