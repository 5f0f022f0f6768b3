/*
 * The filter tool's name and the id its commands are tracked under (written from the commands that
 * stamp their plugin info with them).
 */
using System;

namespace AlneNex.One.OneFilter.OneFilter.Core.Config
{
    internal static class Application
    {
        internal const string Name = "OneFilter";

        internal static readonly Guid CommandGuid = new Guid("5b0f7c3e-2d8a-4c61-9f3b-0e1a6d4c2f81");
    }
}
