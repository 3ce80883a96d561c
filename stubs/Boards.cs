// Stand-in for the .NET Micro Framework deployment engine (its board store), written for this
// project. Instead of finding boards on USB or serial ports, it reads them from a plain text file
// and keeps each board's state (mode, config blocks, friendly name, what was flashed) in memory
// for as long as the process runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace MFDeployTool
{
    /// <summary>
    /// The boards that are "plugged in". They are listed in a text file, one board a line:
    /// listed-name transport firmware-version tinybooter-version interface-count.
    /// The file is the one named by MFDEPLOY_BOARDS, else boards.txt beside this assembly, unless
    /// Load has named another one.
    /// </summary>
    public static class Boards
    {
        public const string EnvironmentVariable = "MFDEPLOY_BOARDS";

        // Guards every board and the store itself; calls come from the UI thread and workers.
        internal static readonly object Sync = new object();

        private static readonly Dictionary<string, Board> s_state = new Dictionary<string, Board>(StringComparer.Ordinal);
        private static string s_path;

        /// <summary>
        /// The file the boards are read from.
        /// </summary>
        public static string FilePath
        {
            get
            {
                lock (Sync)
                {
                    if (s_path != null)
                    {
                        return s_path;
                    }
                    string env = Environment.GetEnvironmentVariable(EnvironmentVariable);
                    if (!string.IsNullOrEmpty(env))
                    {
                        return env;
                    }
                    return Path.Combine(Path.GetDirectoryName(typeof(Boards).Assembly.Location), "boards.txt");
                }
            }
        }

        /// <summary>
        /// Points the store at another file (null goes back to the environment variable), forgets
        /// the state of every board, as if the process had just started, and reads the file.
        /// </summary>
        public static void Load(string path)
        {
            lock (Sync)
            {
                s_path = path;
                s_state.Clear();
                Read();
            }
        }

        /// <summary>
        /// Reads the file again and returns its boards in file order. A missing file means no
        /// boards; a line that cannot be read throws FormatException.
        /// </summary>
        internal static List<Board> Read()
        {
            lock (Sync)
            {
                List<Board> boards = new List<Board>();
                string path = FilePath;
                if (!File.Exists(path))
                {
                    return boards;
                }
                string[] lines = File.ReadAllLines(path);
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    bool usb = f.Length == 5 && string.Equals(f[1], "USB", StringComparison.OrdinalIgnoreCase);
                    bool serial = f.Length == 5 && string.Equals(f[1], "Serial", StringComparison.OrdinalIgnoreCase);
                    TransportType transport = usb ? TransportType.USB : TransportType.Serial;
                    Version firmware;
                    Version booter;
                    int count;
                    if (!(usb || serial)
                        || !Version.TryParse(f[2], out firmware) || !Version.TryParse(f[3], out booter)
                        || !int.TryParse(f[4], NumberStyles.None, CultureInfo.InvariantCulture, out count) || count > 255)
                    {
                        throw new FormatException(path + ":" + (i + 1) + ": expected 'listed-name USB|Serial firmware-version tinybooter-version interface-count'");
                    }
                    Board board;
                    if (!s_state.TryGetValue(f[0], out board))
                    {
                        board = new Board(f[0], transport, count);
                        s_state.Add(f[0], board);
                    }
                    board.Transport = transport;
                    board.Firmware = firmware;
                    board.TinyBooter = booter;
                    boards.Add(board);
                }
                return boards;
            }
        }
    }

    /// <summary>
    /// One board's state. Every member is read and written under Boards.Sync.
    /// </summary>
    internal class Board
    {
        public readonly string Key;
        public readonly string Kind;
        public TransportType Transport;
        public Version Firmware;
        public Version TinyBooter;
        public bool InTinyBooter;
        public string FriendlyName;
        public readonly Dictionary<string, byte[]> Configs = new Dictionary<string, byte[]>(StringComparer.Ordinal);
        public readonly SortedDictionary<uint, byte[]> Flashed = new SortedDictionary<uint, byte[]>();

        public Board(string key, TransportType transport, int interfaceCount)
        {
            Key = key;
            int us = key.IndexOf('_');
            Kind = us < 0 ? null : key.Substring(0, us);
            FriendlyName = transport == TransportType.Serial ? key : key.Substring(us + 1);
            Configs.Add("NETWORK", MFConfigHelper.MakeBlock("NETWORK", NetworkData(key, interfaceCount)));
        }

        // A serial board keeps its port name; a USB board shows its current friendly name.
        public string Name
        {
            get
            {
                if (Transport == TransportType.Serial)
                {
                    return Key;
                }
                return Kind == null ? FriendlyName : Kind + "_" + FriendlyName;
            }
        }

        public string Port
        {
            get { return Transport == TransportType.Serial ? Key : FriendlyName; }
        }

        // Two 4-byte fields (the second holds the count), then one 96-byte record per interface
        // with only its MAC length (offset 24) and MAC 00-21-03-xx-yy-ii (offset 28) set.
        private static byte[] NetworkData(string key, int count)
        {
            uint hash = 2166136261;
            foreach (char c in key)
            {
                hash = (hash ^ c) * 16777619;
            }
            byte[] data = new byte[8 + 96 * count];
            data[4] = (byte)count;
            for (int i = 0; i < count; i++)
            {
                int rec = 8 + 96 * i;
                data[rec + 24] = 6;
                byte[] mac = { 0x00, 0x21, 0x03, (byte)((hash >> 24) ^ (hash >> 8)), (byte)((hash >> 16) ^ hash), (byte)i };
                Array.Copy(mac, 0, data, rec + 28, 6);
            }
            return data;
        }
    }
}
