/*
 * Reflection helper tied to one namespace and one assembly. It uses a referenced assembly with the
 * given name when there is one, otherwise the executing assembly. Types are found by dotted names
 * under that namespace; instances are then created and methods, properties and static fields
 * reached by name, non-public ones included.
 */
using System;
using System.Reflection;

namespace Support
{
    internal class Reflector
    {
        private readonly string ns;
        private readonly Assembly assembly;

        public Reflector(string ns) : this(ns, ns)
        {
        }

        /// <summary>
        /// The first referenced assembly named an is loaded and the search stops; with no match the
        /// executing assembly stays in use.
        /// </summary>
        public Reflector(string an, string ns)
        {
            this.ns = ns;
            assembly = Assembly.GetExecutingAssembly();
            foreach (AssemblyName assemblyName in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
            {
                if (string.Equals(assemblyName.Name, an))
                {
                    assembly = Assembly.Load(assemblyName);
                    return;
                }
            }
        }

        /// <summary>
        /// The first segment is a type directly in ns, and each later segment is a non-public
        /// nested type, e.g. "Outer.Inner" resolves ns.Outer and then its nested Inner.
        /// </summary>
        public Type GetType(string typeName)
        {
            Type type = null;
            string[] names = typeName.Split('.', StringSplitOptions.None);
            if (names.Length != 0)
            {
                type = assembly.GetType(ns + "." + names[0]);
                for (int i = 1; i < names.Length; i++)
                {
                    type = type.GetNestedType(names[i], BindingFlags.NonPublic);
                }
            }
            return type;
        }

        /// <summary>
        /// Tries every public constructor with the same arguments. One that throws, e.g. on a wrong
        /// argument count, is logged and the next is tried; the result is the first instance made,
        /// or null when all fail.
        /// </summary>
        public object New(string name, params object[] parameters)
        {
            foreach (ConstructorInfo constructor in GetType(name).GetConstructors())
            {
                try
                {
                    return constructor.Invoke(parameters);
                }
                catch (Exception e)
                {
                    PluginContext.LoggerInstance.LogError(e);
                }
            }
            return null;
        }

        public object Call(object obj, string func, params object[] parameters)
        {
            return Call2(obj, func, parameters);
        }

        public object Call2(object obj, string func, object[] parameters)
        {
            return CallAs2(obj.GetType(), obj, func, parameters);
        }

        public object CallAs(Type type, object obj, string func, params object[] parameters)
        {
            return CallAs2(type, obj, func, parameters);
        }

        /// <summary>
        /// Searches public and non-public instance methods. Passing a base type to CallAs reaches
        /// private methods declared on that base.
        /// </summary>
        public object CallAs2(Type type, object obj, string func, object[] parameters)
        {
            return type.GetMethod(func, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(obj, parameters);
        }

        public object Get(object obj, string prop)
        {
            return GetAs(obj.GetType(), obj, prop);
        }

        public object GetAs(Type type, object obj, string prop)
        {
            return type.GetProperty(prop, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj, null);
        }

        /// <summary>
        /// Reads a static field by name, such as an enum member, from the type GetType resolves.
        /// </summary>
        public object GetEnum(string typeName, string name)
        {
            return GetType(typeName).GetField(name).GetValue(null);
        }
    }
}
