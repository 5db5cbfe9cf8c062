/*
 * Names a folder either as a well-known folder or by free text. The DefaultFolder flag decides
 * whether Equals and ToString read DefaultFolderId or Name.
 */
using System;
using System.Runtime.Serialization;

using Microsoft.Exchange.WebServices.Data;

using C2Common;

namespace Office365Backup.Common.Settings
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	public class FolderName
	{
		/// <summary>
		/// With EmitDefaultValue set to false, a false flag is left out of the serialized form, and
		/// a missing flag reads back as false.
		/// </summary>
		[DataMember( EmitDefaultValue = false )]
		public bool DefaultFolder { get; set; }

		[DataMember]
		public WellKnownFolderName DefaultFolderId { get; set; }

		[DataMember]
		public string Name { get; set; }

		public FolderName()
		{
		}

		public FolderName( WellKnownFolderName defaultFolderId )
		{
			DefaultFolder = true;
			DefaultFolderId = defaultFolderId;
		}

		public FolderName( string strFolderName )
		{
			DefaultFolder = false;
			Name = strFolderName;
		}

		public bool Empty
		{
			get { return !DefaultFolder && String.IsNullOrEmpty( Name ); }
		}

		/// <summary>
		/// A well-known name never equals a free-text name. Free-text names are compared ordinally,
		/// so they are case-sensitive.
		/// </summary>
		public bool Equals( FolderName other )
		{
			Ensure.ParamNotNull( other, "other" );

			if( DefaultFolder != other.DefaultFolder )
				return false;

			if( DefaultFolder )
				return DefaultFolderId == other.DefaultFolderId;
			else
				return String.CompareOrdinal( Name, other.Name ) == 0;
		}

		/// <summary>
		/// For a well-known folder the enum member's name is compared ordinally. For example, Inbox
		/// matches "Inbox" but not "inbox".
		/// </summary>
		public bool Equals( string strName )
		{
			if( DefaultFolder )
				return String.CompareOrdinal( DefaultFolderId.ToString(), strName ) == 0;
			else
				return String.CompareOrdinal( Name, strName ) == 0;
		}

		public override string ToString()
		{
			if( DefaultFolder )
				return DefaultFolderId.ToString();
			else
				return Name;
		}
	}
}
