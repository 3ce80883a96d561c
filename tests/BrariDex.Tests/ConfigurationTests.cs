using System;
using System.Net;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using BrariDex.Wireless_Configuration;
using Xunit;

namespace BrariDex.Tests
{
    public class ConfigurationTests
    {
        // A fresh connection in TinyBooter, as the network and wireless pages make before reading.
        private static MFDevice Reconnect(TinyConfiguaration w)
        {
            Assert.True(w._deviceManager.ConnectToDevice(w._currentDeviceIndex));
            w._deviceManager._mfdevice.ConnectToTinyBooter();
            return w._deviceManager._mfdevice;
        }

        [Fact]
        public void NetworkConfig_SavedInterfaceReadsBack_OtherInterfacesKeepTheirOwn()
        {
            using (Bench b = new Bench("G400_Board3 USB 4.2.11.2 4.2.11.1 3"))
            {
                TinyConfiguaration w = b.Open();
                RENVABEX_NetworkConfiguration nc = new RENVABEX_NetworkConfiguration(Reconnect(w));
                nc.Load();
                // Load() with no index reads the interface count; Load(i) then selects one
                // interface, and an interface never configured answers with IPAddress.Any.
                Assert.Equal(3, nc.networkCount);
                byte[][] macs = new byte[3][];
                for (int i = 0; i < 3; i++)
                {
                    nc.Load(i);
                    macs[i] = nc.MacAddress;
                    Assert.Equal(6, macs[i].Length);
                    Assert.Equal(IPAddress.Any, nc.IpAddress);
                }
                // Neighbouring interfaces must carry distinct MACs so the read-back checks below
                // can tell which interface's data came back.
                Assert.NotEqual(macs[0], macs[1]);
                Assert.NotEqual(macs[1], macs[2]);

                // Page 0's apply, then page 2's on the same cached config.
                nc.currentNetworkIndex = 0;
                nc.Load(0);
                nc.IpAddress = IPAddress.Parse("192.168.1.50");
                nc.SubNetMask = IPAddress.Parse("255.255.255.0");
                nc.Gateway = IPAddress.Parse("192.168.1.1");
                // Clearing every flag also clears the DHCP bit, which is why the read-back expects
                // EnableDhcp to be false.
                nc.m_cfg.flags = 0;
                nc.Save(0);
                Assert.True(RENVABEX_NetworkConfiguration.isSaved);
                // Page 2 changes only its address, so its gateway must still read back as
                // IPAddress.Any, and page 0's values must survive this second Save on the same
                // object.
                nc.currentNetworkIndex = 2;
                nc.Load(2);
                nc.IpAddress = IPAddress.Parse("10.0.0.7");
                nc.Save(2);

                RENVABEX_NetworkConfiguration back = new RENVABEX_NetworkConfiguration(Reconnect(w));
                // isSaved is static, and it must read false again once a new configuration object
                // is built over a fresh connection.
                Assert.False(RENVABEX_NetworkConfiguration.isSaved);
                back.Load();
                back.Load(0);
                Assert.Equal("192.168.1.50", back.IpAddress.ToString());
                Assert.Equal("255.255.255.0", back.SubNetMask.ToString());
                Assert.Equal("192.168.1.1", back.Gateway.ToString());
                Assert.False(back.EnableDhcp);
                Assert.Equal(macs[0], back.MacAddress);
                // Interface 1 was never saved, so it keeps its own MAC and the unconfigured
                // address, which shows that each Save wrote only its own interface.
                back.Load(1);
                Assert.Equal(macs[1], back.MacAddress);
                Assert.Equal(IPAddress.Any, back.IpAddress);
                back.Load(2);
                Assert.Equal(macs[2], back.MacAddress);
                Assert.Equal("10.0.0.7", back.IpAddress.ToString());
                Assert.Equal(IPAddress.Any, back.Gateway);

                // The DHCP bit and the type bits are set and cleared apart.
                back.EnableDhcp = true;
                // Switching the type bits to Wireless and back must not disturb the DHCP bit set
                // just before.
                back.ConfigurationType = RENVABEX_NetworkConfiguration.NetworkConfigType.Wireless;
                back.ConfigurationType = RENVABEX_NetworkConfiguration.NetworkConfigType.Generic;
                Assert.Equal(RENVABEX_NetworkConfiguration.NetworkConfigType.Generic, back.ConfigurationType);
                Assert.True(back.EnableDhcp);
                back.EnableDhcp = false;
                Assert.False(back.EnableDhcp);

                // Refused values leave the interface as it was.
                Assert.Throws<MFInvalidMacAddressException>(() => back.MacAddress = new byte[65]);
                // A 65-byte MAC and an IPv6 address are both refused by throwing, and the checks
                // after show the interface still holds its saved values.
                Assert.Throws<MFInvalidNetworkAddressException>(() => back.IpAddress = IPAddress.IPv6Loopback);
                Assert.Equal(macs[2], back.MacAddress);
                Assert.Equal("10.0.0.7", back.IpAddress.ToString());
            }
        }

        [Fact]
        public void NetworkApply_AddressTextRules()
        {
            DeviceManager dm = new DeviceManager(null);
            // Stored the way IPAddress stores it (first field in the lowest byte).
            Assert.Equal(BitConverter.ToUInt32(IPAddress.Parse("192.168.1.50").GetAddressBytes(), 0), dm.Convert4BytesAddressStringToInt("192.168.1.50"));
            Assert.Equal(uint.MaxValue, dm.Convert4BytesAddressStringToInt("192.168.1"));
            Assert.Equal(ulong.MaxValue, dm.Convert6BytesMacAddressStringToInt("00-11"));
            // The last MAC field lands in the highest of six bytes, so FF-FF-FF-FF-FF-4D gives
            // 0x00004DFFFFFFFFFF. A six-byte value always leaves the top two bytes zero, so no
            // full MAC can equal the ulong.MaxValue failure value.
            Assert.Equal(0x00004DFFFFFFFFFFUL, dm.Convert6BytesMacAddressStringToInt("FF-FF-FF-FF-FF-4D"));
            ulong bad;
            // Bad hex digits may either throw FormatException or return the failure value; both
            // count as a pass.
            try { bad = dm.Convert6BytesMacAddressStringToInt("zz-11-22-33-44-55"); }
            catch (FormatException) { bad = ulong.MaxValue; }
            Assert.Equal(ulong.MaxValue, bad);
            // The array form keeps the text order, first field first, and gives null for a MAC
            // with fewer than six fields.
            Assert.Equal(new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, dm.ConverMacAddressToArrayString("00-1A-2B-3C-4D-5E"));
            Assert.Null(dm.ConverMacAddressToArrayString("00-1A-2B"));
        }

        [Fact]
        public void WirelessConfig_SavedSettingsReadBack_BadValuesRefused()
        {
            using (Bench b = new Bench("EMX_Board2 USB 4.2.11.2 4.2.11.1 3"))
            {
                TinyConfiguaration w = b.Open();
                RENVABEX_WirelessConfiguration wc = new RENVABEX_WirelessConfiguration(Reconnect(w));
                wc.Load();
                // A board with no wireless settings saved reads back empty strings, not null.
                Assert.Equal("", wc.SSID);
                Assert.Equal("", wc.PassPhrase);
                Assert.Equal("", wc.NetworkKey);

                wc.Authentication = 2;
                wc.Encryption = 3;
                wc.Radio = 0xE;
                wc.UseEncryption = true;
                wc.PassPhrase = "secret phrase";
                wc.NetworkKeyLength = 8;
                wc.NetworkKey = "0011223344556677";
                wc.SSID = "LabNet";
                wc.Save();

                RENVABEX_WirelessConfiguration back = new RENVABEX_WirelessConfiguration(Reconnect(w));
                back.Load();
                Assert.Equal(2, back.Authentication);
                Assert.Equal(3, back.Encryption);
                Assert.Equal(0xE, back.Radio);
                Assert.True(back.UseEncryption);
                Assert.Equal("secret phrase", back.PassPhrase);
                Assert.Equal(8, back.NetworkKeyLength);
                Assert.Equal("0011223344556677", back.NetworkKey);
                Assert.Equal("LabNet", back.SSID);

                // Not hex, odd length, longer than NetworkKeyLength: refused, key kept.
                foreach (string key in new[] { "zz", "001", "001122334455667788" })
                {
                    // The 16-digit key fits NetworkKeyLength 8, that is 8 bytes, while the
                    // 18-digit key is 9 bytes and is refused. Each refusal must keep the saved
                    // key.
                    Assert.ThrowsAny<Exception>(() => back.NetworkKey = key);
                    Assert.Equal("0011223344556677", back.NetworkKey);
                }
                // An SSID of 33 characters and a passphrase of 65 are refused, and the saved ones
                // stay.
                Assert.ThrowsAny<Exception>(() => back.SSID = new string('s', 33));
                Assert.ThrowsAny<Exception>(() => back.PassPhrase = new string('p', 65));
                Assert.Equal("LabNet", back.SSID);
                Assert.Equal("secret phrase", back.PassPhrase);
            }
        }
    }
}
