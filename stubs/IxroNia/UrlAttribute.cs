// Stand-in for the maker's testing attribute IxroNia.Testing.Url: marks a property that holds an
// absolute URL. Metadata only.
using System;

namespace IxroNia.Testing
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UrlAttribute : Attribute
    {
    }
}
