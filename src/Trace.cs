using System;
using System.Diagnostics;
using System.Text;

namespace SyreDex {
	/// <summary>
	/// Helper methods to output to the Visual Studio output window
	/// </summary>
	public abstract class Trace {
		/// <summary>
		/// Formats the exception for the visual studio ouput window
		/// </summary>
		/// <param name="exception">The exception to write.</param>
		public static void WriteException(Exception exception) {
			System.Diagnostics.Trace.WriteLine("Exception caught in " + exception.Source);
			System.Diagnostics.Trace.WriteLine("Reason: " + exception.Message);
			System.Diagnostics.Trace.WriteLine(exception.StackTrace);
		}

		/// <summary>
		/// Writes the specified string to the trace listeners in the System.Diagnostics.Trace.Listeners collection
		/// </summary>
		/// <param name="s">The string to write</param>
		public static void Write(string s) {
			// This delegates to WriteLine, so it also adds a timestamp and ends the line.
			WriteLine(s);
		}

		/// <summary>
		/// Adds timestamp and writes the specified string to the trace listeners in the System.Diagnostics.Trace.Listeners collection
		/// </summary>
		/// <param name="s">The string to write</param>
		public static void WriteLine(string s) {
			// The timestamp looks like "[14:05:09.1234]".
			System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("[HH:mm:ss.ffff]") + " " + s);
		}

		/// <summary>
		/// Writes a string followed by a byte array to the trace listeners
		/// </summary>
		/// <param name="s">The string to write before the array</param>
		/// <param name="array">The array to write</param>
		public static void WriteBytes(string s, byte[] array) {
			// The prefix is encoded with the system ANSI code page but decoded as ASCII below, so
			// its non-ASCII characters also print as '?'.
			var b = Encoding.Default.GetBytes(s);
			ArrayOps.ByteAppend(ref b, array);
			WriteBytes(b);
		}

		/// <summary>
		/// Prints a byte array, writing ASCII chars with lower ASCII value than 32 as hexadecimal codes in angle brackets.
		/// </summary>
		/// <param name="array">The byte array to display</param>
		public static void WriteBytes(byte[] array) {
			var s = "";
			// ASCII decoding turns every byte above 127 into '?', so high bytes appear as '?'
			// rather than as codes.
			var chars = Encoding.ASCII.GetChars(array);
			for (var i=0;i<chars.Length;i++) {
				if (chars[i] < ' ') {
					// Byte 10 prints as "<0A>" and byte 0 as "<00>", always two uppercase hex
					// digits.
					s += "<" + string.Format("{0:X2}",(int)chars[i]) + ">";
				}
				else {
					s += chars[i];
				}
			}
			// Unlike WriteLine, byte dumps carry no timestamp.
			System.Diagnostics.Trace.WriteLine(s);
		}
	}
}
