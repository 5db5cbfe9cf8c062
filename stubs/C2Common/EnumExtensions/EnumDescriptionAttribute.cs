// Replacement of the maker's common library (C2Common.EnumExtensions): the text an enum member shows.
using System;

namespace C2Common.EnumExtensions
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string strDescription)
        {
            this.Description = strDescription;
        }

        public string Description { get; private set; }
    }
}
