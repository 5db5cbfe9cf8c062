// Stand-in for the maker's testing attribute IxroNia.Testing.UrlClass: marks a class whose [Url]
// properties hold links. Metadata only.
using System;

namespace IxroNia.Testing
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UrlClassAttribute : Attribute
    {
    }
}
