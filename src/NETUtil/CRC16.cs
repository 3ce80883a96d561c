namespace NETUtil
{
    public static class CRC16
    {
        /// <summary>
        /// CRC-16/CCITT (polynomial 0x1021, most significant bit first) of len bytes from offset,
        /// starting from seed. With seed 0 this is the XModem CRC: "123456789" gives 0x31C3.
        /// </summary>
        public static ushort CRC16_ccitt(byte[] buffer, int offset, int len, ushort seed)
        {
            ushort crc = seed;
            for (int i = offset; i < offset + len; i++)
            {
                crc ^= (ushort)(buffer[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}
