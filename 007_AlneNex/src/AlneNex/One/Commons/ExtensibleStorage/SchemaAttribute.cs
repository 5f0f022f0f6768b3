/*
 * Names the extensible-storage schema of an IRevitEntity class: its GUID, its name and its
 * documentation.
 */
using System;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SchemaAttribute : Attribute
    {
        public SchemaAttribute(string guid, string schemaName)
        {
            GUID = new Guid(guid);
            SchemaName = schemaName;
        }

        public Guid GUID { get; }

        public string SchemaName { get; }

        public string Documentation { get; set; }
    }
}
