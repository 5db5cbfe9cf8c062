/*
 * Carries MIME content as text plus the name of the character set used to convert it to and from
 * bytes. Both directions look up the encoding with Encoding.GetEncoding, which throws for a null
 * or unknown name.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

using Microsoft.Exchange.WebServices.Data;

namespace Office365Backup.Common.StorageModel
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	public class MimeContent
	{
		[DataMember]
		public string CharacterSet { get; set; }

		[DataMember]
		public string Payload { get; set; }

		public MimeContent()
		{
		}
		public MimeContent( string strCharacterSet, string strPayload )
		{
			CharacterSet = strCharacterSet;
			Payload = strPayload;
		}

		public MimeContent( string strCharacterSet, byte[] payload )
		{
			CharacterSet = strCharacterSet;

			Encoding encoding = Encoding.GetEncoding( strCharacterSet );
			Payload = encoding.GetString( payload );
		}

		public byte[] PayloadAsByteArray
		{
			get
			{
				// A null or empty payload gives null rather than an empty array.
				if( String.IsNullOrEmpty( Payload ) )
					return null;

				Encoding encoding = Encoding.GetEncoding( CharacterSet );
				return encoding.GetBytes( Payload );
			}
		}
	}
}
