using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;

using C2Common;

namespace Office365Backup.Common
{
	public static class StringPathEx
	{
		public static bool PathIsNetworkFolder( this string strPath )
		{
			Ensure.ParamNotNull( strPath, "strPath" );

			// Paths that do not exist are never reported as network folders.
			if( !Directory.Exists( strPath ) )
				return false;

			// UNC-style prefixes are treated as network paths before DriveInfo is built, since it
			// fails on them.
			if( strPath.StartsWith( @"\\", StringComparison.OrdinalIgnoreCase )
				|| strPath.StartsWith( @"\", StringComparison.OrdinalIgnoreCase )
				|| strPath.StartsWith( @"////", StringComparison.OrdinalIgnoreCase )
				|| strPath.StartsWith( @"//", StringComparison.OrdinalIgnoreCase ) )
				return true;

			// c = "C:"
			// doesn't work when a string starts with "\\" or "\"
			DriveInfo driveInfo = new DriveInfo( strPath );

			// For a drive-letter path such as "Z:\data", the answer comes from the drive type.
			return driveInfo.DriveType == DriveType.Network;
		}

		public static bool PathIsMappedNetworkDrive( this string strPath )
		{
			Ensure.ParamNotNull( strPath, "strPath" );

			if( !Directory.Exists( strPath ) )
				return false;

			// A UNC path or one without a drive letter is not a mapped drive.
			if( strPath.StartsWith( @"\", StringComparison.OrdinalIgnoreCase )
				|| strPath.StartsWith( @"//", StringComparison.OrdinalIgnoreCase ) )
				return false;

			// c = "C:"
			// doesn't work when a string starts with "\\" or "\"
			DriveInfo driveInfo = new DriveInfo( strPath );

			return driveInfo.DriveType == DriveType.Network;
		}

		public static bool PathIsInvalid( this string strPath )
		{
			// A path is treated as invalid only when it is exactly one invalid character or a lone
			// separator; longer strings containing such characters pass.
			Ensure.ParamNotNull( strPath, "strPath" );

			List<char> invalidChars = Path.GetInvalidPathChars().ToList<char>();
			invalidChars.Add( '\\' );
			invalidChars.Add( '/' );

			foreach( char c in invalidChars )
				if( strPath.Equals( c.ToString() ) )
					return true;
			return false;
		}
	}
}
