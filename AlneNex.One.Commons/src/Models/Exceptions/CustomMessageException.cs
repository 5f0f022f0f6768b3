/*
 * Exception that carries only a message, with the serialization constructor and GetObjectData
 * override needed to pass it through serialization.
 */
using System;
using System.Runtime.Serialization;

namespace AlneNex.One.Commons.Models.Exceptions
{
    [Serializable]
    public class CustomMessageException : Exception, ISerializable
    {
        public CustomMessageException(string message) : base(message)
        {
        }

        protected CustomMessageException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        /// <summary>
        /// It adds no fields, so it only defers to the base.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
