/*
 * Saves objects and lists in the binary format of one shared BinaryFormatter and reads them back,
 * through files or through in-memory streams. File writes create or overwrite the target, and file
 * reads throw a plain Exception when the path is missing. Memory writes hand back a stream already
 * rewound to its start, so it can go straight to DeserializeFromMemory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;

using AlneNex.One.Commons.Serializers;

#pragma warning disable SYSLIB0011 // BinaryFormatter: kept as written
namespace Support
{
    internal class BinarySerializer: ISerializer
    {
        private readonly BinaryFormatter bFormatter;

        public BinarySerializer()
        {
            bFormatter = new BinaryFormatter();
        }

        public void SerializeToFile<T>(string filePath, List<T> objectList)
        {
            using (Stream stream = File.Open(filePath, FileMode.Create))
            {
                bFormatter.Serialize(stream, objectList);
            }
        }

        public void SerializeToFile<T>(string filePath, T obj)
        {
            using (Stream stream = File.Open(filePath, FileMode.Create))
            {
                bFormatter.Serialize(stream, obj);
            }
        }

        public void DeserializeFromFile<T>(string filePath, out List<T> objectList)
        {
            if (File.Exists(filePath))
            {
                using (Stream stream = File.OpenRead(filePath))
                {
                    objectList = (List<T>) bFormatter.Deserialize(stream);
                }
            }
            else
                throw new Exception("File " + filePath + " doesn't exist");
        }

        public void DeserializeFromFile<T>(string filePath, out T obj)
        {
            if (File.Exists(filePath))
            {
                using (Stream stream = File.OpenRead(filePath))
                {
                    obj = (T) bFormatter.Deserialize(stream);
                }
            }
            else
                throw new Exception("File " + filePath + " doesn't exist");
        }
        
        public MemoryStream SerializeToMemory<T>(List<T> objectList)
        {
            MemoryStream stream = new MemoryStream();
            bFormatter.Serialize(stream, objectList);
            // Rewinds so the caller reads from the first byte; left at the end, a later read would
            // find nothing.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public MemoryStream SerializeToMemory<T>(T obj)
        {
            MemoryStream stream = new MemoryStream();
            bFormatter.Serialize(stream, obj);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public void DeserializeFromMemory<T>(MemoryStream memoryStream, out List<T> objectList)
        {
            // An empty stream is left as it is; any other is read from its start, whatever
            // position the caller left it at.
            if (memoryStream.Length != 0)
                memoryStream.Seek(0, SeekOrigin.Begin);

            // Using as rather than a cast means content of another type yields null instead of an
            // exception.
            objectList = bFormatter.Deserialize(memoryStream) as List<T>;
            
            // The stream is closed here, so the caller cannot reuse it after this call.
            memoryStream.Close();
        }
    }
}
