// Stand-in for the obfuscator's attribute IxroNia.SmartAssembly.DoNotObfuscate: keeps a type's
// names as written. Metadata only; nothing is obfuscated here.
using System;

namespace IxroNia.SmartAssembly
{
    [AttributeUsage(AttributeTargets.All)]
    public class DoNotObfuscateAttribute : Attribute
    {
    }
}
