/*
 * Names the extensible storage schema of an IRevitEntity class: its GUID, its schema name and an
 * optional documentation text. Field creators read GUID to link sub-schemas.
 */
namespace AlneNex.One.Commons.ExtensibleStorage;

using System;

[AttributeUsage(AttributeTargets.Class)]
public class SchemaAttribute : Attribute
{
    public SchemaAttribute(string guid, string schemaName)
    {
        this.GUID = new Guid(guid);
        this.SchemaName = schemaName;
    }

    public Guid GUID { get; }

    public string SchemaName { get; }

    public string Documentation { get; set; }
}
