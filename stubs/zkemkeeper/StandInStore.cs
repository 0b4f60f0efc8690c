// Stands in for the vendor's zkemkeeper COM SDK of ZKTeco attendance terminals. It is NOT the real
// device or SDK: this file holds the stand-in terminal's state and its JSON file (shape: see CZKEMClass).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace zkemkeeper
{
    /// <summary>Everything one stand-in terminal holds; serialized as its JSON file.</summary>
    public sealed class StandInState
    {
        public List<StandInUser> Users { get; set; } = new List<StandInUser>();
        public List<StandInFingerprint> Fingerprints { get; set; } = new List<StandInFingerprint>();
        public List<StandInFace> Faces { get; set; } = new List<StandInFace>();
        public List<StandInRecord> Records { get; set; } = new List<StandInRecord>();
    }

    public sealed class StandInUser
    {
        public string EnrollNumber { get; set; }
        public string Name { get; set; } = "";
        public string Password { get; set; } = "";
        public int Privilege { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>"" when the user has no card (the SDK reports that as "0").</summary>
        public string CardNumber { get; set; } = "";
    }

    public sealed class StandInFingerprint
    {
        public string EnrollNumber { get; set; }
        /// <summary>0 to 9.</summary>
        public int FingerIndex { get; set; }
        public int Flag { get; set; } = 1;
        public string Template { get; set; } = "";
    }

    public sealed class StandInFace
    {
        public string EnrollNumber { get; set; }
        /// <summary>ZkemDeviceClient reads only index 50.</summary>
        public int FaceIndex { get; set; } = 50;
        public string Template { get; set; } = "";
        /// <summary>Length given on upload; 0 means the template's character count.</summary>
        public int Length { get; set; }
    }

    public sealed class StandInRecord
    {
        public string EnrollNumber { get; set; }
        public int VerifyMode { get; set; }
        public int InOutMode { get; set; }
        public int WorkCode { get; set; }
        /// <summary>The terminal's local clock, written without an offset: "2024-05-06T07:58:12".</summary>
        public DateTime Time { get; set; }
    }

    /// <summary>
    /// Locates, loads and saves the per-terminal JSON files. Load/Update take a per-file lock
    /// (within this process), so tests may also use them to put records into a terminal safely.
    /// </summary>
    public static class StandInStore
    {
        public const string DirectoryVariable = "ZKEM_STANDIN_DIR";

        private static readonly ConcurrentDictionary<string, object> Locks =
            new ConcurrentDictionary<string, object>(StringComparer.Ordinal);

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
            DateFormatString = "yyyy'-'MM'-'dd'T'HH':'mm':'ss",
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        /// <summary>$ZKEM_STANDIN_DIR, or &lt;temp&gt;/zkem-standin when unset; read on every call.</summary>
        public static string Folder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable(DirectoryVariable);
                return string.IsNullOrWhiteSpace(dir) ? Path.Combine(Path.GetTempPath(), "zkem-standin") : dir;
            }
        }

        /// <summary>
        /// Canonical dotted form of a strict IPv4 address: exactly four parts of 1-3 ASCII digits,
        /// each 0-255, nothing else (no spaces, no host names). Leading zeros are read as decimal.
        /// </summary>
        public static bool TryNormalizeAddress(string address, out string normalized)
        {
            normalized = null;
            if (address == null) return false;
            var parts = address.Split('.');
            if (parts.Length != 4) return false;
            var numbers = new int[4];
            for (var i = 0; i < 4; i++)
            {
                var part = parts[i];
                if (part.Length < 1 || part.Length > 3) return false;
                foreach (var c in part)
                {
                    if (c < '0' || c > '9') return false;
                }
                numbers[i] = int.Parse(part, NumberStyles.None, CultureInfo.InvariantCulture);
                if (numbers[i] > 255) return false;
            }
            normalized = string.Join(".", numbers);
            return true;
        }

        /// <summary>Full path of a terminal's file, e.g. &lt;folder&gt;/192.168.1.201_4370.json.</summary>
        public static string FilePath(string address, int port)
        {
            if (!TryNormalizeAddress(address, out var normalized) || port < 1 || port > 65535)
            {
                throw new ArgumentException("Not a stand-in terminal address: " + address + ":" + port);
            }
            return Path.GetFullPath(Path.Combine(Folder, normalized + "_" + port.ToString(CultureInfo.InvariantCulture) + ".json"));
        }

        /// <summary>The terminal's state; an empty terminal when its file does not exist yet.</summary>
        public static StandInState Load(string file)
        {
            lock (LockOf(file))
            {
                return Read(file);
            }
        }

        /// <summary>
        /// Reads the file, applies change and writes the file back when change returns true, all under
        /// the file's lock. Returns the state as it now is on disk (changed or not) and change's result.
        /// </summary>
        public static StandInState Update(string file, Func<StandInState, bool> change, out bool changed)
        {
            lock (LockOf(file))
            {
                var state = Read(file);
                changed = change(state);
                if (changed) Write(file, state);
                return state;
            }
        }

        private static object LockOf(string file) => Locks.GetOrAdd(Path.GetFullPath(file), _ => new object());

        private static StandInState Read(string file)
        {
            var state = File.Exists(file)
                ? JsonConvert.DeserializeObject<StandInState>(File.ReadAllText(file), Settings)
                : null;
            state ??= new StandInState();
            // Entries without an enroll number are dropped: the terminal could not report them.
            state.Users = Clean(state.Users, u => u.EnrollNumber);
            state.Fingerprints = Clean(state.Fingerprints, f => f.EnrollNumber);
            state.Faces = Clean(state.Faces, f => f.EnrollNumber);
            state.Records = Clean(state.Records, r => r.EnrollNumber);
            foreach (var user in state.Users)
            {
                user.Name ??= "";
                user.Password ??= "";
                user.CardNumber ??= "";
            }
            return state;
        }

        private static List<T> Clean<T>(List<T> list, Func<T, string> enrollNumber) where T : class
        {
            if (list == null) return new List<T>();
            list.RemoveAll(item => item == null || string.IsNullOrWhiteSpace(enrollNumber(item)));
            return list;
        }

        private static void Write(string file, StandInState state)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var temporary = file + ".tmp";
            File.WriteAllText(temporary, JsonConvert.SerializeObject(state, Settings));
            File.Move(temporary, file, true);
        }
    }
}
