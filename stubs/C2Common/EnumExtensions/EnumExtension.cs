// Replacement of the maker's common library (C2Common.EnumExtensions): ToDescription, the
// EnumDescription of a member, or its name without one.
using System;

namespace C2Common.EnumExtensions
{
    public static class EnumExtension
    {
        public static string ToDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (EnumDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
