/*
 * Grows byte arrays by appending raw bytes, a single byte or an encoded string, and other classes
 * chain these calls to build messages. Each overload allocates a new array, copies the old
 * contents and then the addition into it, and swaps it into the caller's variable through ref.
 * Other holders of the old array keep seeing the old contents.
 */
using System;
using System.Text;

namespace SyreDex
{
    class ArrayOps
    {
        public static void ByteAppend(ref byte[] dest, byte[] src)
        {
            // dest and src must both be non-null, because both of their lengths are read.
            byte[] newBuffer = new byte[dest.Length + src.Length];
            Array.Copy(dest, newBuffer, dest.Length);
            Array.Copy(src, 0, newBuffer, dest.Length, src.Length);
            dest = newBuffer;
        }

        public static void ByteAppend(ref byte[] dest, byte src)
        {
            byte[] newBuffer = new byte[dest.Length + 1];
            Array.Copy(dest, newBuffer, dest.Length);
            newBuffer[dest.Length] = src;
            dest = newBuffer;
        }
        
        public static void ByteAppend(ref byte[] dest, string src)
        {
            // A null or empty string leaves dest unchanged.
            if (src != null)
            {
                if (src.Length > 0)
                {
                    byte[] srcBuffer = Encoding.Default.GetBytes(src.ToCharArray());
                    // Sized by the encoded bytes, which can be more than one per character.
                    byte[] newBuffer = new byte[dest.Length + srcBuffer.Length];
                    Array.Copy(dest, newBuffer, dest.Length);
                    Array.Copy(srcBuffer, 0, newBuffer, dest.Length, srcBuffer.Length);
                    dest = newBuffer;
                }
            }
        }
        
        // append string with a null 
        public static void ByteAppendSZ(ref byte[] dest, string src)
        {
            byte[] newBuffer = null;
            if (src != null && src.Length > 0)
            {
                byte[] srcBuffer = Encoding.Default.GetBytes(src.ToCharArray());
                // The extra byte at the end stays zero because new arrays start zero-filled. For
                // example, appending "ab" to {1} with a one-byte-per-character encoding gives {1,
                // 97, 98, 0}.
                newBuffer = new byte[dest.Length + srcBuffer.Length  + 1];
                Array.Copy(dest, newBuffer, dest.Length);
                Array.Copy(srcBuffer, 0, newBuffer, dest.Length, srcBuffer.Length);
            }
            else
            {
                // A null or empty src appends only the zero byte.
                newBuffer = new byte[dest.Length + 1];
                Array.Copy(dest, newBuffer, dest.Length);
                newBuffer[newBuffer.Length - 1] = 0;
            }
            dest = newBuffer;
        }
    }
}
