// Revit API stand-in (host program): base of the API's wrapper objects.
using System;

namespace Autodesk.Revit.DB
{
    public class APIObject : IDisposable
    {
        public virtual bool IsReadOnly => false;
        public virtual void Dispose() { }
    }
}
