/*
 * Reads fields off the front of a byte buffer passed by reference, replacing the caller's array
 * with a shorter copy so repeated calls walk through it.
 */
using System;

namespace SyreDex
{
    class ByteOps
    {
        #region Methods

        /// <summary>
        /// Returns 0 and leaves the array unchanged when it is empty.
        /// </summary>
        public static byte GetByte(ref byte[] array)
        {
            if (array.Length > 0)
            {
                byte firstByte = array[0];
                byte[] newArray = new byte[array.Length - 1];
                Array.Copy(array, 1, newArray, 0, array.Length - 1);
                array = newArray;
                return firstByte;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Stops at the first 0x00 or 0x03 and drops it: {0x41,0x42,0x00,0x43} returns {0x41,0x42}
        /// and leaves {0x43}; with no terminator returns null.
        /// </summary>
        public static byte[] GetString(ref byte[] array)
        {
            if (array.Length > 0)
            {
                for (int n = 0; n < array.Length; n++)
                {
                    if (array[n] == 0x00 || array[n] == 0x03)
                    {                        
                        byte[] newArray = new byte[n];
                        Array.Copy(array, newArray, n);

                        byte[] temp = new byte[array.Length - n - 1];
                        Array.Copy(array, n+1, temp, 0, array.Length - n - 1);
                        array = temp;
                        return newArray;
                    }
                }                
            }
            return null;
        }

        #endregion
    }
}
