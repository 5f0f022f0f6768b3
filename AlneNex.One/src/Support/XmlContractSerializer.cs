/*
 * Writes and reads a single T or a List<T> as XML with DataContractSerializer, using one
 * serializer for each shape, built in the constructor. Methods report their outcome through a
 * bool. Writes return false only for a null or empty path. Reads return false for a missing file
 * or for any read error, which is logged through the ICustomLogger service when one is registered,
 * and they then set the out value to null.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Serializers;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Support
{
    internal class XmlContractSerializer<T> : ISerializer<T> where T : class
    {
        /// <summary>
        /// The two serializers are bound to List&lt;T&gt; and to T, so a file written by one
        /// overload must be read back by the matching overload.
        /// </summary>
        readonly DataContractSerializer listSerializer;
        readonly DataContractSerializer objectSerializer;

        public XmlContractSerializer()
        {
            listSerializer = new DataContractSerializer(typeof(List<T>));
            objectSerializer = new DataContractSerializer(typeof(T));
        }

        public bool SerializeToFile(string filePath, List<T> objectList)
        {
            // A null or empty path returns false without touching the disk; other path problems,
            // such as a missing directory, surface as exceptions from File.Open because nothing is
            // caught here.
            if(!string.IsNullOrEmpty(filePath))
            {
                // FileMode.Create truncates an existing file, so earlier contents are replaced
                // rather than appended to.
                using (Stream stream = File.Open(filePath, FileMode.Create))
                {
                    listSerializer.WriteObject(stream, objectList);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SerializeToFile(string filePath, T obj)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                using (Stream stream = File.Open(filePath, FileMode.Create))
                {
                    objectSerializer.WriteObject(stream, obj);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool DeserializeFromFile(string filePath, out List<T> objectList)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    using (Stream stream = File.OpenRead(filePath))
                    {
                        // A root element of another type yields null here, and the method still
                        // returns true.
                        objectList = listSerializer.ReadObject(stream) as List<T>;
                    }

                    return true;
                }
                catch (Exception Ex)
                {

                    // The null-conditional call drops the error without a trace when no logger
                    // service is available.
                    GeneralFunction.GetService<ICustomLogger>()?.LogError(Ex);
                }
            }

            // Reached for a missing file or after a logged failure; the out parameter must be
            // assigned before returning false.
            objectList = null;

            return false;
        }

        public bool DeserializeFromFile(string filePath, out T obj)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    using (Stream stream = File.OpenRead(filePath))
                    {
                        // The direct cast throws on a mismatched type and the catch below handles
                        // it, so a wrong type gives false and null here.
                        obj = (T)objectSerializer.ReadObject(stream);
                    }

                    return true;
                }
                catch (Exception Ex)
                {

                    GeneralFunction.GetService<ICustomLogger>()?.LogError(Ex);
                }
            }

            obj = null;

            return false;
        }

        private void ExtractTypes(object o, Type t, ref List<Type> TypeArray)
        {
            foreach (MemberInfo info in t.GetMembers())
            {
                PropertyInfo propInfo = null;
                if ((info.MemberType & MemberTypes.Property) != 0)
                {
                    propInfo = info as PropertyInfo;
                }

                if (propInfo != null) //only properties allowed
                {
                    if (info.ReflectedType != t)
                    {
                        if (!TypeArray.Contains(propInfo?.PropertyType)) //not already added
                        {
                            if ((info.MemberType & MemberTypes.Field) != 0 || (info.MemberType & MemberTypes.Property) != 0) //only fields and properties
                            {
                                if (propInfo.PropertyType.GetInterface("IList") != null && propInfo.PropertyType != typeof(List<>)) //collection
                                {
                                    //recursive part
                                    TypeArray.Add(propInfo.PropertyType.GetGenericArguments()[0]); //add type to the array  
                                    ExtractTypes(((IList)(propInfo.GetValue(o, null)))[0], propInfo.PropertyType.GetGenericArguments().First(), ref TypeArray);
                                }
                                else
                                {
                                    //fields or properties (not lists)
                                    TypeArray.Add(propInfo.GetValue(o, null).GetType());
                                    ExtractTypes(propInfo.GetValue(o, null), propInfo.GetValue(o, null).GetType(), ref TypeArray);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
