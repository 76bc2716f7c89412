/*
 * Plain record for one library item: an active flag, a file name, a version, a name and a
 * description, stored through get/set properties without checks.
 */
using System;

namespace SyreDex
{
	public class LibraryEntry
	{
		private bool _active;
		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}

		private string _filename;
		public string Filename
		{
			get { return _filename; }
			set 
			{ 
				_filename = value;
			}
		}

		private string _version;
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		private string _name;
		public string Name
		{
			get { return _name; }
			set 
			{ 
				_name = value;
			}
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// New entries start inactive, and all text properties stay null until they are set.
		/// </summary>
		public LibraryEntry()
		{
			_active = false;
			_name = null;
			_description = null;
		}
	}
}
