/*
 * Metadata attribute for properties that holds a required name; AllowMultiple lets one property
 * carry several instances with different names.
 */
using System;

namespace Quanotia.Public.Metadata
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    class MelreRaAttribute : Attribute
    {
        public string Name { get; }

        public MelreRaAttribute(string name)
        {
            Name = name;
        }
    }
}
