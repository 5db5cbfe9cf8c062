/*
 * Ordinal comparison of the two description strings decides the order, so sorting follows display
 * text rather than enum values.
 */
using System.Collections;
using System.Collections.Generic;
using C2Common.EnumExtensions;

namespace Office365Backup.Common.Search
{
    /// <summary>
    /// Compare search properties by their description not by value itself
    /// </summary>
    public class CSearchPropertyComparer : IComparer<EnumSearchProperty>, IComparer
    {
        public int Compare(EnumSearchProperty x, EnumSearchProperty y)
        {
            var strXDesc = x.ToDescription();
            var strYDesc = y.ToDescription();

            return string.CompareOrdinal(strXDesc, strYDesc);
        }

        /// <summary>
        /// Unboxing means a null argument throws NullReferenceException, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            return Compare((EnumSearchProperty)x, (EnumSearchProperty)y);
        }
    }
}
