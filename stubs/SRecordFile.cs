// Stand-in for the .NET Micro Framework deployment engine (its S-record reader), written for this
// project. It reads a Motorola S-record file into blocks of bytes; the stand-in device then keeps
// those blocks in memory instead of writing them to a board's flash.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    public class SRecordFile
    {
        public class Block
        {
            public uint address;
            public byte[] data;
        }

        /// <summary>
        /// Adds one block per run of consecutive addresses to blocks. Returns false, adding
        /// nothing, for a missing file, a bad line (syntax, record type, length or checksum) or a
        /// file with no data. Never throws. signatureFile is not read.
        /// </summary>
        public static bool Parse(string file, ArrayList blocks, string signatureFile)
        {
            try
            {
                if (blocks == null || !File.Exists(file))
                {
                    return false;
                }
                List<Block> found = new List<Block>();
                MemoryStream run = null;
                uint runStart = 0;
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    if (line.Length < 4 || line.Length % 2 != 0 || line[0] != 'S')
                    {
                        return false;
                    }
                    int addressLength;
                    switch (line[1])
                    {
                        case '0':
                        case '1':
                        case '5':
                        case '9':
                            addressLength = 2;
                            break;
                        case '2':
                        case '8':
                            addressLength = 3;
                            break;
                        case '3':
                        case '7':
                            addressLength = 4;
                            break;
                        default:
                            return false;
                    }
                    byte[] bytes = new byte[(line.Length - 2) / 2];
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        if (!byte.TryParse(line.Substring(2 + 2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                        {
                            return false;
                        }
                    }
                    int sum = 0;
                    foreach (byte b in bytes)
                    {
                        sum += b;
                    }
                    if (bytes[0] != bytes.Length - 1 || bytes[0] < addressLength + 1 || (sum & 0xFF) != 0xFF)
                    {
                        return false;
                    }
                    if (line[1] < '1' || line[1] > '3')
                    {
                        continue;
                    }
                    uint address = 0;
                    for (int i = 1; i <= addressLength; i++)
                    {
                        address = (address << 8) | bytes[i];
                    }
                    int dataLength = bytes.Length - 2 - addressLength;
                    if (dataLength == 0)
                    {
                        continue;
                    }
                    if (run == null || (ulong)runStart + (ulong)run.Length != address)
                    {
                        if (run != null)
                        {
                            found.Add(new Block { address = runStart, data = run.ToArray() });
                        }
                        run = new MemoryStream();
                        runStart = address;
                    }
                    run.Write(bytes, 1 + addressLength, dataLength);
                }
                if (run == null)
                {
                    return false;
                }
                found.Add(new Block { address = runStart, data = run.ToArray() });
                blocks.AddRange(found);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
