/*
 * Reads and writes a device's "NETWORK" configuration block through MFConfigHelper, where several
 * interface records are stored back to back. Load() fetches the whole block, reads the interface
 * count, and builds one buffer per interface that pairs the shared header with that interface's
 * 96-byte record. Load(int) unmarshals one of those buffers into m_cfg, which the properties then
 * read and edit. Save(int) marshals m_cfg and copies its record into the full buffer at the slot
 * given by currentNetworkIndex. Save() then writes everything after the HAL_CONFIG_BLOCK header
 * back to the device. Load() must run first, because the other methods use the buffers and header
 * size it sets.
 */
using System.Runtime.InteropServices;
using System.Net;
using System;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace BrariDex
{
    public class RENVABEX_NetworkConfiguration
    {
        /// <summary>
        /// Used both to find the block and to write it back, so reads and writes target the same
        /// configuration entry.
        /// </summary>
        private const string c_CfgName = "NETWORK";

        // From SOCK_NetworkConfiguration_xchange.h
        private const int c_ConfigTypeFlagShift = 16;
        /// <summary>
        /// DHCP is bit 0 of flags. Bits 16 to 19 hold the configuration type.
        /// </summary>
        private const uint c_SOCK_NETWORKCONFIGURATION_FLAGS_DHCP = 0x00000001;
        private const uint c_SOCK_NETWORKCONFIGURATION_INTERFACETYPE_ETHERNET = 0x00000006;
        #region "Multi NIC variables"
        /// <summary>
        /// The full buffer is laid out as the header, then a 4-byte count field, then 4 more bytes,
        /// then one 96-byte record per interface.
        /// </summary>
        private const int DATA_RAW_DATA_LENGTH_BYTES = 96;
        private const int DATA_RAW_COUNT_LENGTH_BYTES = 4;
        private const int DATA_RAW_UNKNOW_LENGTH_BYTES = 4;
        /// <summary>
        /// Caps how many MAC bytes are copied in either direction.
        /// </summary>
        private const int c_MacAddressMaxLen = 64;
        public MFConfigHelper m_cfgHelper;
        /// <summary>
        /// The whole block as returned by FindConfig, header included. Save() strips the header
        /// before writing.
        /// </summary>
        private byte[] networkConfigDataFull;
        /// <summary>
        /// Each buffer is header + 104 bytes long. It holds a copy of the header and the 8 bytes
        /// after it, followed by one interface's record at the offset where the first record sits
        /// in the full buffer.
        /// </summary>
        private byte[][] networkConfigDataSub;
        private uint hal_config_block_size;

        /// <summary>
        /// Static, so it is shared by every instance. The constructor resets it to false and Save()
        /// sets it to true.
        /// </summary>
        public static bool isSaved = false;
        public int networkCount = 0;
        /// <summary>
        /// Selects which record slot in the full buffer Save(int) overwrites.
        /// </summary>
        public int currentNetworkIndex = 0;
        #endregion
        public RENVABEX_HAL_NetworkConfiguration m_cfg = new RENVABEX_HAL_NetworkConfiguration();

        public RENVABEX_NetworkConfiguration(MFDevice dev)
        {
            // Only a starting value; Load(int) replaces m_cfg entirely.
            m_cfg.networkInterfaceType = c_SOCK_NETWORKCONFIGURATION_INTERFACETYPE_ETHERNET;
            m_cfgHelper = new MFConfigHelper(dev);
            isSaved = false;
        }
        public void Load()
        {
            // Multi-NIC preparations

            networkConfigDataFull = m_cfgHelper.FindConfig(c_CfgName);

            // When FindConfig returns null, the buffers stay unset and networkCount keeps its
            // previous value.
            if (networkConfigDataFull != null)
            {
                hal_config_block_size = (uint) Marshal.SizeOf(typeof(HAL_CONFIG_BLOCK));
                // The count is a single byte, so it ranges from 0 to 255.
                networkCount = networkConfigDataFull[84];
                if (networkCount > 0)
                {
                    networkConfigDataSub = new byte[networkCount][];
                    for (int i = 0; i < networkCount; i++)
                    {
                        networkConfigDataSub[i] = new byte[hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_DATA_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES];
                        // this puts the header information into each subobject
                        for (int j = 0; j < hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES; j++)
                        {
                            // Copies the header plus the 8 bytes after it (header + 8 in total)
                            // into every interface buffer.
                            networkConfigDataSub[i][j] = networkConfigDataFull[j];
                        }
                        //then we copy the subobjection to it at the right index
                        int subarrayindex = (int)hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES + (i * DATA_RAW_DATA_LENGTH_BYTES);
                        // Every record is copied to the same offset. For i = 2, full[H+200 ..
                        // H+295] lands in sub[H+8 .. H+103], where H is hal_config_block_size.
                        int curr = (int)hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES;
                        for (int j = subarrayindex; j < subarrayindex + DATA_RAW_DATA_LENGTH_BYTES; j++)
                        {
                            networkConfigDataSub[i][curr] = networkConfigDataFull[j];
                            curr++;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// networkindex must be below networkCount, and Load() must have built the buffers. The
        /// previous m_cfg is discarded.
        /// </summary>
        public void Load(int networkindex)
        {
            // Multi-NIC
            m_cfg = (RENVABEX_HAL_NetworkConfiguration)MFConfigHelper.UnmarshalData(networkConfigDataSub[networkindex], typeof(RENVABEX_HAL_NetworkConfiguration));

            m_cfgHelper.MaintainConnection = true;
        }
        /// <summary>
        /// Clears MaintainConnection before writing, which Load(int) had set to true.
        /// </summary>
        public void Save()
        {
            isSaved = true;

            // Multi-NIC Mod, flashes the entire config buffer
            m_cfgHelper.MaintainConnection = false;

            // first we have to remove the Header from the byte array
            byte[] configwithoutheader = new byte[networkConfigDataFull.Length - hal_config_block_size];

            // we copy everything after the HAL_CONFIG_BLOCK header into configwithoutheader
            Array.Copy(networkConfigDataFull, hal_config_block_size, configwithoutheader, 0, configwithoutheader.Length);

            // Writes the full buffer from byte H onward, so every interface record, not only the
            // edited one, goes back to the device.
            m_cfgHelper.WriteConfig(c_CfgName, configwithoutheader);
        }
        /// <summary>
        /// The marshalled m_cfg must share the sub-buffer layout, because only its 96 bytes after
        /// header + 8 are copied into the full buffer.
        /// </summary>
        public void Save(int networkindex)
        {
            // we locate the current configblocknetwork to copy/paste it back into our complete configdatafull[]
            // first we find out the index from where to start the copy
            int index = (int)(hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES + (currentNetworkIndex * DATA_RAW_DATA_LENGTH_BYTES));
          
            //we update the configbytearray to copy/paste it to the full[] at the right index
            networkConfigDataSub[networkindex] = RENVABEX_MFConfigHelperExtensions.MarshalData(m_cfg);
            
            //we enter the db into the fullarray
            Array.Copy(networkConfigDataSub[networkindex], hal_config_block_size + DATA_RAW_COUNT_LENGTH_BYTES + DATA_RAW_UNKNOW_LENGTH_BYTES, networkConfigDataFull, index, DATA_RAW_DATA_LENGTH_BYTES);

            //we write that config
            Save();
        }
        public enum NetworkConfigType
        {
            Generic = 0,
            Wireless = 1,
        }

        public NetworkConfigType ConfigurationType
        {
            get
            {
                // Reads the 4 bits at 16 to 19. For example, flags 0x00010001 gives Wireless with
                // DHCP on.
                uint configType = (m_cfg.flags >> c_ConfigTypeFlagShift) & 0xF;
                return (NetworkConfigType)configType;
            }

            set
            {
                uint flag = ((uint)value) & 0xF;
                // Clears those 4 bits before OR-ing in the new value, so values above 15 are
                // masked to their low 4 bits.
                m_cfg.flags &= ~(0xFu << c_ConfigTypeFlagShift);
                m_cfg.flags |= (flag << c_ConfigTypeFlagShift);
            }
        }

        public bool EnableDhcp
        {
            get
            {
                return ((m_cfg.flags & c_SOCK_NETWORKCONFIGURATION_FLAGS_DHCP) != 0);
            }
            set
            {
                uint flag;

                // Saves the upper 16 bits, which include the configuration type. Every other low
                // bit is cleared, so 0x00010003 set to true becomes 0x00010001.
                flag = m_cfg.flags & 0xFFFF0000;

                if (value)
                    m_cfg.flags = c_SOCK_NETWORKCONFIGURATION_FLAGS_DHCP;
                else
                    m_cfg.flags = 0;

                m_cfg.flags |= flag;
            }
        }
        /// <summary>
        /// Gateway, IpAddress, PrimaryDns, SecondaryDns and SubNetMask accept only IPv4 addresses.
        /// They pack the four address bytes with BitConverter in machine byte order, and the
        /// getters read that value back through IPAddress(long).
        /// </summary>
        public IPAddress Gateway
        {

            get
            {
                return new IPAddress(m_cfg.gateway);
            }
            set
            {
                if (value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new MFInvalidNetworkAddressException();
                }

                m_cfg.gateway = BitConverter.ToUInt32(value.GetAddressBytes(), 0);
            }
        }
        public IPAddress IpAddress
        {

            get
            {
                return new IPAddress(m_cfg.ipaddr);
            }
            set
            {
                if (value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new MFInvalidNetworkAddressException();
                }
                m_cfg.ipaddr = BitConverter.ToUInt32(value.GetAddressBytes(), 0);
            }
        }


        /// <summary>
        /// The getter returns a copy of at most 64 bytes. A stored length of 6 yields 6 bytes,
        /// while 200 yields 64.
        /// </summary>
        public unsafe byte[] MacAddress
        {

            get
            {
                // We can't trust macAddressLen and since the fixed element array is a fixed size we must the smaller of the 2 values
                uint len;

                len = m_cfg.macAddressLen;
                if (len > c_MacAddressMaxLen)
                    len = c_MacAddressMaxLen;

                byte[] mac = new byte[len];

                // The fixed-size buffer inside m_cfg is pinned so it can be read through a
                // pointer.
                fixed (byte* pBuffer = &m_cfg.macAddressBuffer[0])
                {
                    for (int i = 0; i < len; i++)
                        mac[i] = pBuffer[i];
                }
                return mac;
            }

            set
            {
                // Longer input throws before any byte changes. Shorter input leaves bytes beyond
                // its length untouched, and only macAddressLen marks the end.
                if (value.Length > c_MacAddressMaxLen)
                {
                    throw new MFInvalidMacAddressException();
                }

                fixed (byte* pBuffer = &m_cfg.macAddressBuffer[0])
                {
                    for (int i = 0; i < value.Length; i++)
                        pBuffer[i] = value[i];
                }
                m_cfg.macAddressLen = (uint)value.Length;
            }
        }
        public int MaxMacAddressLength
        {
            get
            {
                return c_MacAddressMaxLen;
            }
        }
        public IPAddress PrimaryDns
        {

            get
            {
                return new IPAddress(m_cfg.dnsServer1);
            }
            set
            {
                if (value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new MFInvalidNetworkAddressException();
                }
                m_cfg.dnsServer1 = BitConverter.ToUInt32(value.GetAddressBytes(), 0);
            }
        }
        public IPAddress SecondaryDns
        {
            get
            {
                return new IPAddress(m_cfg.dnsServer2);
            }
            set
            {
                if (value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new MFInvalidNetworkAddressException();
                }
                m_cfg.dnsServer2 = BitConverter.ToUInt32(value.GetAddressBytes(), 0);
            }
        }
        public IPAddress SubNetMask
        {
            get
            {
                return new IPAddress(m_cfg.subnetmask);
            }
            set
            {
                if (value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new MFInvalidNetworkAddressException();
                }
                m_cfg.subnetmask = BitConverter.ToUInt32(value.GetAddressBytes(), 0);
            }
        }

    }
}
