/*
 * Signals that the segments do not make one open chain: the ordering extension throws it when more
 * than two endpoints, or exactly one, are unmatched.
 */
using System;
using System.Runtime.Serialization;

namespace AlneNex.One.GeometryLibrary
{
    [Serializable]
    public class UnconnectedShapeException : Exception
    {
        /// <summary>
        /// The text goes only to ErrorMessage; Message keeps the base Exception's default.
        /// </summary>
        public UnconnectedShapeException(string errorMsg)
        {
            this.ErrorMessage = errorMsg;
        }

        protected UnconnectedShapeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ErrorMessage = info.GetString("ErrorMessage");
        }

        public string ErrorMessage { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorMessage", this.ErrorMessage);
        }
    }
}
