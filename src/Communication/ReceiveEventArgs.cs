/*
 * Carries a received byte array to event handlers; the array is held by reference and can be
 * replaced through the setter.
 */
using System;

namespace SyreDex.Communication
{
    public class ReceiveEventArgs : EventArgs
    {
        byte[] receivedData;
        
        public ReceiveEventArgs(byte[] data)
        {
            receivedData = data;
        }

        public byte[] ReceivedData
        {
            get { return receivedData; }
            set { receivedData = value; }
        }
  
    }
}
