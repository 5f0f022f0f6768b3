/*
 * Puts a resolve handler into the process-wide AssemblyResolve event by writing the event's static
 * backing field through reflection instead of using +=. The current delegate is read from the
 * field. If the field is empty, the new handler is stored as the whole list; otherwise the two are
 * merged by CombineHandlers and written back. If the runtime has no such field, nothing changes
 * and no error is raised.
 */
#region Namespaces

using System;
using System.Reflection;

#endregion

namespace AssemblyLoading.Internals
{
    internal static partial class AppDomainExtensions
    {
        /// <summary>
        /// Insert a handler to the FIRST place in the list of AssemblyResolve's invocation list.
        /// This only works with the default AppDomain (i.e. AppDomain.CurrentDomain). 
        /// </summary>
        /// <remarks>
        /// This hack is required because other Revit plugins may also load assembly dependencies
        /// via AppDomain.AssemblyResolve, and any important handlers that some of those plugins
        /// may install after our plugin starts up may override our handler by hijacking the first
        /// handler in the invocation list.
        /// </remarks>
        /// <param name="appDomain">the default AppDomain (i.e. AppDomain.CurrentDomain)</param>
        /// <param name="handlerToAdd">the multicast delegate representing invocation list of handlers to add after the first handler</param>
        public static void InsertAssemblyResolveEventHandler(this AppDomain appDomain,
            ResolveEventHandler handlerToAdd)
        {
            // Use reflection to get the AssemblyResolve private field, which backs the event
            var assemblyResolveField = typeof(AppDomain).GetField("AssemblyResolve",
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            // Nothing to do if the AssemblyResolve event is not backed by the private field
            if (assemblyResolveField == null) return;
            
            // The field is static, so the target argument is null. The appDomain parameter is
            // never read, and the change always applies to the process-wide event.
            var existingHandler = (ResolveEventHandler)assemblyResolveField.GetValue(null);
 
            // An event with no subscribers holds a null delegate, so there is nothing to combine
            // with.
            if (existingHandler == null)
            {
                assemblyResolveField.SetValue(null, handlerToAdd);
            }
            else
            {
                // The write replaces the field's whole value with the merged invocation list.
                var combinedHandler = CombineHandlers(existingHandler, handlerToAdd);
                assemblyResolveField.SetValue(null, combinedHandler);
            }
        }

    }
}
