// Stands in for the vendor's zkemkeeper COM SDK of ZKTeco attendance terminals. It is NOT the real
// device or SDK: it only offers the members ZkemDeviceClient calls, backed by a JSON file per terminal.
namespace zkemkeeper
{
    /// <summary>
    /// The terminal interface as ZkemDeviceClient uses it (COM naming kept). Every member except
    /// Connect_Net and Disconnect returns false while not connected. The machine number arguments are
    /// accepted and ignored.
    /// </summary>
    public interface CZKEM
    {
        bool Connect_Net(string IPAdd, int Port);
        void Disconnect();

        bool SetDeviceTime(int dwMachineNumber);
        bool ACUnlock(int dwMachineNumber, int Delay);
        bool RestartDevice(int dwMachineNumber);
        bool PowerOffDevice(int dwMachineNumber);
        bool EnableDevice(int dwMachineNumber, bool bFlag);
        bool RefreshData(int dwMachineNumber);

        bool GetProductCode(int dwMachineNumber, out string lpszProductCode);
        bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber);
        bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion);
        bool GetSDKVersion(ref string strVersion);
        bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue);

        bool ReadAllUserID(int dwMachineNumber);
        bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name,
            out string Password, out int Privilege, out bool Enabled);
        bool GetStrCardNumber(out string ACardNumber);
        bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password,
            int Privilege, bool Enabled);
        bool SetStrCardNumber(string ACardNumber);
        bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber);

        bool ReadAllTemplate(int dwMachineNumber);
        bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag,
            out string TmpData, out int TmpLength);
        bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag,
            string TmpData);
        bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData,
            ref int TmpLength);
        bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData,
            int TmpLength);

        bool ReadGeneralLogData(int dwMachineNumber);
        bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode,
            out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute,
            out int dwSecond, ref int dwWorkCode);
    }
}
