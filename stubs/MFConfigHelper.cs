// Stand-in for the .NET Micro Framework deployment engine (config blocks and the USB friendly
// name), written for this project. Instead of reading and writing a board's config sector, it
// keeps each block, header first, in memory on the board held by MFDeployTool.Boards.
using System;
using System.Runtime.InteropServices;
using System.Text;
using MFDeployTool;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct HAL_CONFIG_BLOCK
    {
        public uint Signature;
        public uint HeaderCRC;
        public uint DataCRC;
        public uint Size;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string DriverName;
    }

    public class MFConfigHelper : IDisposable
    {
        // "HCFG" read as a little-endian uint.
        internal const uint c_Signature = 0x47464348;
        private const int c_HeaderSize = 80;

        private MFDevice m_device;

        public MFConfigHelper(MFDevice dev)
        {
            if (dev == null)
            {
                throw new ArgumentNullException("dev");
            }
            m_device = dev;
        }

        /// <summary>
        /// Kept for callers; the in-memory board needs no connection.
        /// </summary>
        public bool MaintainConnection { get; set; }

        /// <summary>
        /// A copy of the block as stored, header first, or null if the board has no such block.
        /// </summary>
        public byte[] FindConfig(string name)
        {
            lock (Boards.Sync)
            {
                byte[] block;
                if (!Device.Board.Configs.TryGetValue(name, out block))
                {
                    return null;
                }
                return (byte[])block.Clone();
            }
        }

        /// <summary>
        /// Stores data under a fresh header named name, replacing any block of that name.
        /// </summary>
        public void WriteConfig(string name, byte[] dataWithoutHeader)
        {
            if (name == null || dataWithoutHeader == null)
            {
                throw new ArgumentNullException(name == null ? "name" : "dataWithoutHeader");
            }
            byte[] block = MakeBlock(name, dataWithoutHeader);
            lock (Boards.Sync)
            {
                Device.Board.Configs[name] = block;
            }
        }

        public void Dispose()
        {
            m_device = null;
        }

        /// <summary>
        /// Reads a struct of the given type from the bytes, padding them with zeros when short.
        /// </summary>
        public static object UnmarshalData(byte[] data, Type type)
        {
            byte[] copy = new byte[Math.Max(data.Length, Marshal.SizeOf(type))];
            Array.Copy(data, copy, data.Length);
            GCHandle handle = GCHandle.Alloc(copy, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure(handle.AddrOfPinnedObject(), type);
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// The 80-byte HAL_CONFIG_BLOCK header (little-endian, name cut to 63 characters and
        /// zero-padded, CRC-32 of the data and of header bytes 8..79), then the data.
        /// </summary>
        internal static byte[] MakeBlock(string name, byte[] data)
        {
            byte[] block = new byte[c_HeaderSize + data.Length];
            byte[] driver = Encoding.ASCII.GetBytes(name);
            Array.Copy(driver, 0, block, 16, Math.Min(driver.Length, 63));
            PutUInt(block, 0, c_Signature);
            PutUInt(block, 8, Crc32(data, 0, data.Length));
            PutUInt(block, 12, (uint)data.Length);
            PutUInt(block, 4, Crc32(block, 8, c_HeaderSize - 8));
            Array.Copy(data, 0, block, c_HeaderSize, data.Length);
            return block;
        }

        private MFDevice Device
        {
            get
            {
                if (m_device == null)
                {
                    throw new ObjectDisposedException("MFConfigHelper");
                }
                return m_device;
            }
        }

        private static void PutUInt(byte[] buffer, int offset, uint value)
        {
            for (int i = 0; i < 4; i++)
            {
                buffer[offset + i] = (byte)(value >> (8 * i));
            }
        }

        private static uint Crc32(byte[] buffer, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public class MFUsbConfiguration
    {
        private readonly MFDevice m_device;

        public MFUsbConfiguration(MFDevice dev)
        {
            if (dev == null)
            {
                throw new ArgumentNullException("dev");
            }
            m_device = dev;
        }

        public string Name { get; set; }

        /// <summary>
        /// Reads the board's friendly name into Name.
        /// </summary>
        public void Load()
        {
            lock (Boards.Sync)
            {
                Name = m_device.Board.FriendlyName;
            }
        }

        /// <summary>
        /// Writes Name to the board. A USB board is then listed as kind_Name with Port Name.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(Name))
            {
                throw new InvalidOperationException("The friendly name is empty.");
            }
            lock (Boards.Sync)
            {
                m_device.Board.FriendlyName = Name;
            }
        }
    }

    public class MFInvalidNetworkAddressException : Exception
    {
    }

    public class MFInvalidMacAddressException : Exception
    {
    }
}
