/*
 * Event data carrying a file name, a ReadStatus and an exception, each set once by the constructor
 * and exposed through read-only properties.
 */
using System;
using System.Windows.Forms;

namespace SyreDex
{
	public class SessionEventArgs : EventArgs
	{
		ReadStatus _readStatus;
		public ReadStatus Status
		{
			get { return _readStatus; }
		}

		string _filename;
		public string Filename
		{
			get { return _filename; }
		}

		Exception _exception;
		public Exception Exception
		{
			get { return _exception; }
		}

		public SessionEventArgs(string filename, ReadStatus status, Exception ex)
		{
			_filename = filename;
			_readStatus = status;
			_exception = ex;
		}
	}
}
