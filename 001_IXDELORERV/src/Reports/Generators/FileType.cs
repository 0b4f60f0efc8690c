/*
 * Enumeration-style type whose private constructor adds each new instance to a shared static list.
 * FromValue searches that list by number and returns null when no instance matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Reports.Generators
{
    public class FileType
    {
        public static List<FileType> AllFileTypes { get; } = new List<FileType>();

        public static FileType FromValue(int value)
        {
            return AllFileTypes.FirstOrDefault(r => r.Value == value);
        }
        public int Value { get; private set; }
        public string Name { get; private set; }

        private FileType(int val, string name)
        {
            Value = val;
            Name = name;

            AllFileTypes.Add(this);
        }

        public static FileType Excel { get; } = new FileType(1, "Excel");
    }
}
