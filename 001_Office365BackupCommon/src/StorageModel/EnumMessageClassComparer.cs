/*
 * Orders EnumMessageClass values by their underlying numbers, which matches the enum's default
 * ordering.
 */
using System.Collections.Generic;
using Microsoft.Exchange.WebServices.Data;
using System.Collections;

namespace Office365Backup.Common.StorageModel
{
    public class EnumMessageClassComparer : IComparer<EnumMessageClass>
    {
        /// <summary>
        /// Each read creates a new instance. The comparer holds no state, so all instances behave
        /// the same.
        /// </summary>
        public static EnumMessageClassComparer Comparer
        {
            get
            {
                return new EnumMessageClassComparer();
            }
        }

        public int Compare(EnumMessageClass x, EnumMessageClass y)
        {
            if (x == y)
            {
                return 0;
            }

            if (x < y)
            {
                return -1;
            }

            if (x > y)
            {
                return 1;
            }

            return 0;
        }
    }
}
