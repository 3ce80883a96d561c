using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace BrariDex.Wireless_Configuration
{
    /// <summary>
    /// Wraps the "WIRELESS" config block. After the block header the data holds, at fixed
    /// offsets: authentication, encryption, radio and the encryption flag (4 bytes each), the pass
    /// phrase (64 bytes), the network key length and key (4 + 256 bytes), the re-key length and
    /// re-key (4 + 32 bytes) and the SSID (32 bytes). Texts are ASCII padded with zeros; keys are
    /// shown and entered as hex text, two digits a byte.
    /// </summary>
    public class RENVABEX_WirelessConfiguration
    {
        private const string c_CfgName = "WIRELESS";
        private const int c_Authentication = 0;
        private const int c_Encryption = 4;
        private const int c_Radio = 8;
        private const int c_UseEncryption = 12;
        private const int c_PassPhrase = 16;
        private const int c_PassPhraseMaxLen = 64;
        private const int c_NetworkKeyLength = 80;
        private const int c_NetworkKey = 84;
        private const int c_NetworkKeyMaxLen = 256;
        private const int c_ReKeyLength = 340;
        private const int c_ReKeyInternal = 344;
        private const int c_ReKeyMaxLen = 32;
        private const int c_SSID = 376;
        private const int c_SSIDMaxLen = 32;
        private const int c_DataLength = 408;

        public MFConfigHelper m_cfgHelper;
        private byte[] m_data = new byte[c_DataLength];

        public RENVABEX_WirelessConfiguration(MFDevice dev)
        {
            m_cfgHelper = new MFConfigHelper(dev);
        }

        /// <summary>
        /// A board without the block leaves every setting empty.
        /// </summary>
        public void Load()
        {
            m_data = new byte[c_DataLength];
            byte[] block = m_cfgHelper.FindConfig(c_CfgName);
            if (block != null)
            {
                int header = Marshal.SizeOf(typeof(HAL_CONFIG_BLOCK));
                Array.Copy(block, header, m_data, 0, Math.Min(c_DataLength, block.Length - header));
            }
        }

        public void Save()
        {
            m_cfgHelper.WriteConfig(c_CfgName, m_data);
        }

        public int Authentication
        {
            get { return GetInt(c_Authentication); }
            set { SetInt(c_Authentication, value); }
        }

        public int Encryption
        {
            get { return GetInt(c_Encryption); }
            set { SetInt(c_Encryption, value); }
        }

        /// <summary>
        /// Bit 0 802.11a, bit 1 802.11b, bit 2 802.11g, bit 3 802.11n.
        /// </summary>
        public int Radio
        {
            get { return GetInt(c_Radio); }
            set { SetInt(c_Radio, value); }
        }

        public bool UseEncryption
        {
            get { return GetInt(c_UseEncryption) != 0; }
            set { SetInt(c_UseEncryption, value ? 1 : 0); }
        }

        public string PassPhrase
        {
            get { return GetText(c_PassPhrase, c_PassPhraseMaxLen); }
            set { SetText(c_PassPhrase, c_PassPhraseMaxLen, value); }
        }

        /// <summary>
        /// In bytes.
        /// </summary>
        public int NetworkKeyLength
        {
            get { return GetInt(c_NetworkKeyLength); }
            set { SetInt(c_NetworkKeyLength, value); }
        }

        /// <summary>
        /// The first NetworkKeyLength bytes of the key. Text with more bytes than NetworkKeyLength
        /// is refused.
        /// </summary>
        public string NetworkKey
        {
            get { return GetHex(c_NetworkKey, Math.Min(NetworkKeyLength, c_NetworkKeyMaxLen)); }
            set { SetHex(c_NetworkKey, Math.Min(NetworkKeyLength, c_NetworkKeyMaxLen), value); }
        }

        public int ReKeyLength
        {
            get { return GetInt(c_ReKeyLength); }
            set { SetInt(c_ReKeyLength, value); }
        }

        public string ReKeyInternal
        {
            get { return GetHex(c_ReKeyInternal, Math.Min(ReKeyLength, c_ReKeyMaxLen)); }
            set { SetHex(c_ReKeyInternal, c_ReKeyMaxLen, value); }
        }

        public string SSID
        {
            get { return GetText(c_SSID, c_SSIDMaxLen); }
            set { SetText(c_SSID, c_SSIDMaxLen, value); }
        }

        private int GetInt(int offset)
        {
            return BitConverter.ToInt32(m_data, offset);
        }

        private void SetInt(int offset, int value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, m_data, offset, 4);
        }

        private string GetText(int offset, int maxLen)
        {
            int len = 0;
            while (len < maxLen && m_data[offset + len] != 0) len++;
            return Encoding.ASCII.GetString(m_data, offset, len);
        }

        private void SetText(int offset, int maxLen, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            if (bytes.Length > maxLen)
                throw new ArgumentException("Text longer than " + maxLen + " characters.");
            Array.Clear(m_data, offset, maxLen);
            Array.Copy(bytes, 0, m_data, offset, bytes.Length);
        }

        private string GetHex(int offset, int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
                sb.Append(m_data[offset + i].ToString("X2", CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        /// <summary>
        /// Throws on text that is not pairs of hex digits or that holds more than maxLen bytes;
        /// the stored key is then left as it was.
        /// </summary>
        private void SetHex(int offset, int maxLen, string text)
        {
            if (text.Length % 2 != 0 || text.Length / 2 > maxLen)
                throw new ArgumentException("The key must be pairs of hex digits, at most " + maxLen + " bytes.");
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            Array.Clear(m_data, offset, maxLen);
            Array.Copy(bytes, 0, m_data, offset, bytes.Length);
        }
    }
}
