using System;
using System.Runtime.InteropServices;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace BrariDex
{
    /// <summary>
    /// One interface of the "NETWORK" config block as RENVABEX_NetworkConfiguration cuts it out:
    /// the block header, the two 4-byte fields, then the 96-byte interface record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public unsafe struct RENVABEX_HAL_NetworkConfiguration
    {
        public HAL_CONFIG_BLOCK header;
        public uint dataCount;
        public uint dataUnknow;

        public uint ipaddr;
        public uint subnetmask;
        public uint gateway;
        public uint dnsServer1;
        public uint dnsServer2;
        public uint networkInterfaceType;
        public uint macAddressLen;
        public fixed byte macAddressBuffer[64];
        public uint flags;
    }

    public static class RENVABEX_MFConfigHelperExtensions
    {
        /// <summary>
        /// The struct's bytes at their marshalled size, the reverse of MFConfigHelper.UnmarshalData.
        /// </summary>
        public static byte[] MarshalData(object obj)
        {
            int size = Marshal.SizeOf(obj);
            byte[] data = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, data, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return data;
        }
    }
}
