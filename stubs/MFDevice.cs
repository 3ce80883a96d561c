// Stand-in for the .NET Micro Framework deployment engine (a connected device), written for this
// project. Instead of talking to a board over USB or serial, an MFDevice reads and changes the
// state of a board held in memory by MFDeployTool.Boards: its mode and what was flashed.
using System;
using System.Collections;
using System.IO;
using MFDeployTool;
using Microsoft.SPOT.Debugger;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    public class OemMonitorInfo
    {
        internal OemMonitorInfo(Version version)
        {
            Version = version;
        }

        public Version Version { get; }
    }

    public class MFDevice : IDisposable
    {
        public interface IMFDeviceInfo
        {
            Version SolutionBuildVersion { get; }
        }

        public delegate void OnProgressHandler(long value, long total, string status);

        public event OnProgressHandler OnProgress;

        private readonly Board m_board;
        private Microsoft.SPOT.Debugger.Engine m_engine;
        private bool m_disposed;

        internal MFDevice(Board board)
        {
            m_board = board;
        }

        /// <summary>
        /// The board behind this device; throws once the device is disposed.
        /// </summary>
        internal Board Board
        {
            get
            {
                if (m_disposed)
                {
                    throw new ObjectDisposedException("MFDevice");
                }
                return m_board;
            }
        }

        /// <summary>
        /// A snapshot of the version the board answers with: its firmware's, or null in TinyBooter.
        /// </summary>
        public IMFDeviceInfo MFDeviceInfo
        {
            get
            {
                lock (Boards.Sync)
                {
                    return new DeviceInfo(Board.InTinyBooter ? null : Board.Firmware);
                }
            }
        }

        public Microsoft.SPOT.Debugger.Engine GetEngine()
        {
            lock (Boards.Sync)
            {
                Board board = Board;
                if (m_engine == null)
                {
                    PortDefinition pd = new PortDefinition();
                    pd.Board = board;
                    m_engine = new Microsoft.SPOT.Debugger.Engine(pd);
                }
                return m_engine;
            }
        }

        public void SetEngine(Microsoft.SPOT.Debugger.Engine e)
        {
            lock (Boards.Sync)
            {
                if (m_disposed)
                {
                    throw new ObjectDisposedException("MFDevice");
                }
                m_engine = e;
            }
        }

        public bool ConnectToTinyBooter()
        {
            lock (Boards.Sync)
            {
                Board.InTinyBooter = true;
                return true;
            }
        }

        /// <summary>
        /// The TinyBooter version while in TinyBooter, else null.
        /// </summary>
        public OemMonitorInfo GetOemMonitorInfo()
        {
            lock (Boards.Sync)
            {
                return Board.InTinyBooter ? new OemMonitorInfo(Board.TinyBooter) : null;
            }
        }

        /// <summary>
        /// Stores the S-record blocks of hexFile on the board. False, with nothing written, if
        /// either file is missing or hexFile is not a valid S-record file. entryPoint is set to
        /// the number of bytes written.
        /// </summary>
        public bool Deploy(string hexFile, string sigFile, ref uint entryPoint)
        {
            Board board = Board;
            ArrayList blocks = new ArrayList();
            if (!File.Exists(sigFile) || !File.Exists(hexFile) || !SRecordFile.Parse(hexFile, blocks, null))
            {
                return false;
            }
            long total = 0;
            foreach (SRecordFile.Block block in blocks)
            {
                total += block.data.Length;
            }
            long written = 0;
            foreach (SRecordFile.Block block in blocks)
            {
                lock (Boards.Sync)
                {
                    board.Flashed[block.address] = block.data;
                }
                written += block.data.Length;
                OnProgressHandler handler = OnProgress;
                if (handler != null)
                {
                    handler(written, total, "Deploying...");
                }
            }
            entryPoint = (uint)written;
            return true;
        }

        /// <summary>
        /// Returns the board to its firmware.
        /// </summary>
        public bool Execute(uint address)
        {
            lock (Boards.Sync)
            {
                Board.InTinyBooter = false;
                return true;
            }
        }

        public void Dispose()
        {
            m_disposed = true;
        }

        private class DeviceInfo : IMFDeviceInfo
        {
            public DeviceInfo(Version version)
            {
                SolutionBuildVersion = version;
            }

            public Version SolutionBuildVersion { get; }
        }
    }
}
