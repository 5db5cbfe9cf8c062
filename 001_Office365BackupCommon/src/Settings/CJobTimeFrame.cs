/*
 * Describes an item-age range, from and to, in one time unit. Value equality makes frames with the
 * same three fields compare and hash alike. Because EmitDefaultValue is false, bounds of zero are
 * left out of the serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.backupvendor.example" , Name="TimeFrame")]
	public class CJobTimeFrame : IEquatable<CJobTimeFrame>
	{
        [DataMember(Name = "From", EmitDefaultValue = false)]
        public int ItemAgeFrom { get; set; }

        [DataMember(Name = "To", EmitDefaultValue = false)]
        public int ItemAgeTo { get; set; }

        [DataMember]
        public EnumTimeUnit Unit { get; set; }

		public CJobTimeFrame()
		{
		}

        public bool Equals(CJobTimeFrame other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return ItemAgeFrom == other.ItemAgeFrom && ItemAgeTo == other.ItemAgeTo && Unit == other.Unit;
        }

        /// <summary>
        /// Null or any object that is not a CJobTimeFrame gives false, while an instance of a
        /// subclass is accepted.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is CJobTimeFrame))
            {
                return false;
            }

            return Equals((CJobTimeFrame)obj);
        }

        /// <summary>
        /// Computes ((683*397 + From)*397 + To)*397 + the unit's hash. With the default unchecked
        /// arithmetic, overflow wraps around instead of throwing. Equal frames always get equal
        /// codes.
        /// </summary>
        public override int GetHashCode()
        {
            int iCode = 683;

            int c = 397;
            iCode = (iCode * c) + ItemAgeFrom;
            iCode = (iCode * c) + ItemAgeTo;
            iCode = (iCode * c) + Unit.GetHashCode();

            return iCode;
        }

		[DataContract]
		public enum EnumTimeUnit
        {
            [EnumMember]
            Days,

            [EnumMember]
            Weeks,

            [EnumMember]
            Months,

            [EnumMember]
            Years
        }
	}
}
