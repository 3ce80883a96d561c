// Stand-in for the .NET Micro Framework deployment engine (port listing and connecting), written
// for this project. Instead of enumerating USB and serial devices, it lists the boards in the file
// read by MFDeployTool.Boards, re-reading it on every call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MFDeployTool;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    public enum TransportType
    {
        Serial,
        USB
    }

    public class MFPortDefinition
    {
        internal readonly string Key;

        internal MFPortDefinition(string name, string port, string key)
        {
            Name = name;
            Port = port;
            Key = key;
        }

        public string Name { get; }

        public string Port { get; }
    }

    public class MFDeploy
    {
        private string m_lastList;

        public event EventHandler<EventArgs> OnDeviceListUpdate;

        /// <summary>
        /// Lists the boards of the given transports (all of them if none is given), in file order.
        /// Raises OnDeviceListUpdate when the boards differ from those of the previous call.
        /// </summary>
        public IList<MFPortDefinition> EnumPorts(params TransportType[] types)
        {
            List<MFPortDefinition> ports = new List<MFPortDefinition>();
            bool changed;
            lock (Boards.Sync)
            {
                StringBuilder all = new StringBuilder();
                foreach (Board board in Boards.Read())
                {
                    all.Append(board.Transport).Append(' ').Append(board.Name).Append(' ').Append(board.Port).Append('\n');
                    if (types == null || types.Length == 0 || Array.IndexOf(types, board.Transport) >= 0)
                    {
                        ports.Add(new MFPortDefinition(board.Name, board.Port, board.Key));
                    }
                }
                changed = m_lastList != null && m_lastList != all.ToString();
                m_lastList = all.ToString();
            }
            EventHandler<EventArgs> handler = OnDeviceListUpdate;
            if (changed && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return ports;
        }

        /// <summary>
        /// Binds a device to the board behind the port. Throws IOException if the board is no
        /// longer in the file.
        /// </summary>
        public MFDevice Connect(MFPortDefinition port)
        {
            if (port == null)
            {
                throw new ArgumentNullException("port");
            }
            lock (Boards.Sync)
            {
                foreach (Board board in Boards.Read())
                {
                    if (board.Key == port.Key)
                    {
                        return new MFDevice(board);
                    }
                }
            }
            throw new IOException("Device " + port.Name + " is not connected.");
        }
    }
}
