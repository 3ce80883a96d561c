using System;
using System.IO.Ports;
using NETUtil;

namespace BrariDex.Updater.Common
{
    /// <summary>
    /// XModem sender with 128-byte blocks. Every wait for the receiver is one port.ReadTimeout.
    /// </summary>
    public class XModem
    {
        private const byte SOH = 0x01, EOT = 0x04, ACK = 0x06, NAK = 0x15, CAN = 0x18, CRC_START = 0x43, PAD = 0x1A;
        private const int BLOCK_SIZE = 128;
        private const int MAX_START_TRIES = 10;
        private const int MAX_RETRIES = 10;

        private readonly SerialPort port;

        public delegate void SendEventHandler(int value, int total, string text, string caption, bool isProcessDone);
        public event SendEventHandler PacketSent;

        public XModem(SerialPort port)
        {
            this.port = port;
        }

        /// <summary>
        /// Sends the first srcsz bytes of src. With useCrc the receiver must ask with 'C' and each
        /// block ends in a big-endian CRC16-CCITT; without it the receiver asks with NAK and each
        /// block ends in an 8-bit sum. Returns the number of bytes the receiver acknowledged, which
        /// is srcsz only when every block and the final EOT were acknowledged. Returns -1 when the
        /// receiver never asks to start or does not acknowledge the EOT.
        /// </summary>
        public int XmodemTransmit(byte[] src, int srcsz, bool useCrc)
        {
            srcsz = Math.Min(srcsz, src.Length);
            byte start = useCrc ? CRC_START : NAK;
            int c = -1;
            for (int i = 0; i < MAX_START_TRIES && c != start; i++)
            {
                c = ReadByte();
                if (c == CAN) return -1;
            }
            if (c != start) return -1;

            int packetLength = 3 + BLOCK_SIZE + (useCrc ? 2 : 1);
            byte[] packet = new byte[packetLength];
            byte blockNumber = 1;
            int acked = 0;
            while (acked < srcsz)
            {
                int count = Math.Min(BLOCK_SIZE, srcsz - acked);
                packet[0] = SOH;
                packet[1] = blockNumber;
                packet[2] = (byte)~blockNumber;
                Array.Copy(src, acked, packet, 3, count);
                for (int i = 3 + count; i < 3 + BLOCK_SIZE; i++) packet[i] = PAD;
                if (useCrc)
                {
                    ushort crc = CRC16.CRC16_ccitt(packet, 3, BLOCK_SIZE, 0);
                    packet[3 + BLOCK_SIZE] = (byte)(crc >> 8);
                    packet[4 + BLOCK_SIZE] = (byte)crc;
                }
                else
                {
                    byte sum = 0;
                    for (int i = 3; i < 3 + BLOCK_SIZE; i++) sum += packet[i];
                    packet[3 + BLOCK_SIZE] = sum;
                }

                // A NAK, a timeout or noise resends the same block; CAN aborts.
                int reply = -1;
                for (int retry = 0; retry < MAX_RETRIES && reply != ACK; retry++)
                {
                    port.Write(packet, 0, packetLength);
                    reply = ReadReply();
                    if (reply == CAN) return acked;
                }
                if (reply != ACK) return acked;

                acked += count;
                blockNumber++; // wraps from 255 to 0
                PacketSent?.Invoke(acked, srcsz, "Sent " + acked + " of " + srcsz + " bytes", "XModem", acked == srcsz);
            }

            byte[] eot = { EOT };
            for (int retry = 0; retry < MAX_RETRIES; retry++)
            {
                port.Write(eot, 0, 1);
                if (ReadReply() == ACK) return acked;
            }
            return -1;
        }

        /// <summary>
        /// Skips bytes other than ACK, NAK and CAN, such as extra 'C' requests. Returns -1 on timeout.
        /// </summary>
        private int ReadReply()
        {
            for (int i = 0; i < BLOCK_SIZE; i++)
            {
                int c = ReadByte();
                if (c < 0 || c == ACK || c == NAK || c == CAN) return c;
            }
            return -1;
        }

        private int ReadByte()
        {
            try
            {
                return port.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }
    }
}
