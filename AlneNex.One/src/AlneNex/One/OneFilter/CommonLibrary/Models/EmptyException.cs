/*
 * Serializable exception that carries only a message; its serialization constructor and
 * GetObjectData add no fields of their own.
 */
using System;
using System.Runtime.Serialization;

namespace AlneNex.One.OneFilter.CommonLibrary.Models
{
    [Serializable]
    public class EmptyException : Exception, ISerializable
    {
        public EmptyException(string message) : base(message)
        {
        }

        protected EmptyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
