/*
 * Metadata attribute for properties only, with at most one per property. It holds an optional
 * name, which stays null when the constructor gets no argument, a DERRegisterLevel value and a
 * NotInDER flag.
 */
using System;

namespace Quanotia.Public.Metadata
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    class DERAttribute: Attribute
    {
        public string Name { get; }

        public DERRegisterLevel DERRegisterLevel { get; set; }

        public bool NotInDER { get; set; }
        
        public DERAttribute(string name = null)
        {
            Name = name;
        }
    }
}
