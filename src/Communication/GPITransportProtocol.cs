/*
 * Encodes and decodes a transport frame: an eight-character signature, a one-byte command, five
 * 16-bit header fields, and then the payload produced by GPIControlProtocol. Serialize builds the
 * frame through repeated ArrayOps appends. Deserialize reads the same fields back from a stream in
 * the same order and hands the rest of the stream to the control protocol.
 */
using System;
using System.Text;
using System.IO;

namespace SyreDex.Communication
{
    class GPITransportProtocol
    {
        /// <summary>
        /// Each command value is a single bit below 256, so it fits the one-byte command field.
        /// </summary>
        public const int CB_DATA = 1;
        public const int CB_DATA_ACK = 2;
        public const int CB_RESET = 4;
        public const int CB_RESET_ACK = 8;
        public const int CB_BROADCAST = 64;
        public const int CB_SIMPLE_PTCL = 128;

        public Int32 command;
        public UInt16 messageSeqNum;
        public UInt16 ackSeqNum;
        public UInt16 destinationDeviceIdx;
        public UInt16 sourceDeviceIdx;
        public UInt16 length;
        public GPIControlProtocol controlProtocol = new GPIControlProtocol();

        public byte[] Serialize()
        {
            byte[] sendData = new byte[0];

            // signature + Transport protocol
            ArrayOps.ByteAppend(ref sendData, "IVUDP001");
            // The cast keeps only the low byte of command; for example, 0x181 is sent as 0x81.
            ArrayOps.ByteAppend(ref sendData, (byte)command);
            // BitConverter writes in host byte order, so on a little-endian host 0x0102 becomes
            // the bytes 02 01.
            ArrayOps.ByteAppend(ref sendData, BitConverter.GetBytes(messageSeqNum));
            ArrayOps.ByteAppend(ref sendData, BitConverter.GetBytes(ackSeqNum));
            ArrayOps.ByteAppend(ref sendData, BitConverter.GetBytes(destinationDeviceIdx));
            ArrayOps.ByteAppend(ref sendData, BitConverter.GetBytes(sourceDeviceIdx));
            // length is sent exactly as the caller set it; it is not computed from the payload
            // here.
            ArrayOps.ByteAppend(ref sendData, BitConverter.GetBytes(length));

            // control protocol
            ArrayOps.ByteAppend(ref sendData, controlProtocol.Serialize());

            return (sendData);
        }

        public void Deserialize(Stream stream)
        {
            
            byte[] sigData = new byte[8];
            byte[] data = new byte[2];

            // The signature bytes are read only to move the stream past them; their contents are
            // not compared.
            stream.Read(sigData, 0, sigData.Length);
            // ReadByte returns -1 at end of stream, and that value is then stored as command.
            this.command = stream.ReadByte();

            stream.Read(data, 0, data.Length);
            this.messageSeqNum = BitConverter.ToUInt16(data, 0);

            stream.Read(data, 0, data.Length);
            this.ackSeqNum = BitConverter.ToUInt16(data, 0);

            stream.Read(data, 0, data.Length);
            this.destinationDeviceIdx = BitConverter.ToUInt16(data, 0);

            stream.Read(data, 0, data.Length);
            this.sourceDeviceIdx = BitConverter.ToUInt16(data, 0);

            stream.Read(data, 0, data.Length);
            this.length = BitConverter.ToUInt16(data, 0);

            // Control protocol particle
            controlProtocol.Deserialize(stream);
        }
    }
}
