// Replacement of the maker's common library (C2Common): Ensure, the argument checks its callers use.
using System;

namespace C2Common
{
    public static class Ensure
    {
        /// <summary>
        /// Throws ArgumentNullException naming the parameter when the value is null.
        /// </summary>
        public static void ParamNotNull(object value, string strParamName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(strParamName);
            }
        }
    }
}
