/*
 * Collects timestamped log lines in memory, echoes each one to the Unity console at its severity,
 * and writes the collected text to a file when the component is disabled or the app is paused.
 */
using System;
using UnityEngine;

namespace Utils.Core
{
	public class Logger : SingletonObject<Logger>
	{
		public enum EType
		{
			LOG,
			WARNING,
			ERROR
		}

		private FileDescription _fileDescription;
		private string _logDump = String.Empty;

		public Logger()
		{
		}

		public void Setup( string file )
		{
			_fileDescription = FileHelper.GetFileDescription( file );
			Log( "Start Logging data" );
		}

		public void Log( string text )
		{
			Log( text, EType.LOG );
		}

		public void LogWarning( string text )
		{
			Log( text, EType.WARNING );
		}

		public void LogError( string text )
		{
			Log( text, EType.ERROR );
		}

		/// <summary>
		/// On first use this sets up log.txt, so logging before Setup still gets a file. Setup
		/// assigns the description before it logs, so that nested call skips this branch instead of
		/// recursing.
		/// </summary>
		private void Log( string text, EType type )
		{
			if( _fileDescription == null )
			{
				Setup( "log.txt" );
			}

			string output = "" + DateTime.Now.ToString( "yyyy/MM/dd HH:mm:ss" ) + ": " + text + "\n";

			switch( type )
			{
			case EType.WARNING:
				output = "WARNING: " + output;
				Debug.LogWarning( output );
				break;
			case EType.ERROR:
				output = "ERROR: " + output;
				Debug.LogError( output );
				break;
			default:
				Debug.Log( output );
				break;
			}

			_logDump += output;
		}

		/// <summary>
		/// Does nothing until a file description exists, which any Log call creates.
		/// </summary>
		public void Save()
		{
			if( _fileDescription != null )
			{
				FileHelper.Write( _fileDescription.filename + _fileDescription.extension, _logDump );
			}
		}

		private void OnDisable()
		{
			Save();
		}

		private void OnApplicationPause( bool pause )
		{
			if( pause )
			{
				Save();
			}
		}
	}
}
