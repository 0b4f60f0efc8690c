using System;

namespace IXDELOR.ERV.Employees
{
    /// <summary>
    /// What to download from a terminal; the flags combine.
    /// </summary>
    [Flags]
    public enum EmployeeDownloadOption
    {
        Employee = 1,
        Fingerprint = 2,
        Face = 4
    }

    /// <summary>
    /// What to upload to a terminal; the flags combine.
    /// </summary>
    [Flags]
    public enum EmployeeUploadOption
    {
        Employee = 1,
        Fingerprint = 2,
        Face = 4
    }

    /// <summary>
    /// Where to delete employees from; the flags combine.
    /// </summary>
    [Flags]
    public enum EmployeeDeleteOption
    {
        Device = 1,
        Database = 2
    }
}
