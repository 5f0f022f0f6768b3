/*
 * Signals that neither of a chain's two free endpoints is exactly the start or end point of a
 * segment, so the ordering walk has nowhere to begin.
 */
using System;
using System.Runtime.Serialization;

namespace AlneNex.One.GeometryLibrary
{
    [Serializable]
    public class NullStartPointException : Exception
    {
        /// <summary>
        /// The text goes only to ErrorMessage and not to the base Message.
        /// </summary>
        public NullStartPointException(string errorMsg)
        {
            this.ErrorMessage = errorMsg;
        }

        protected NullStartPointException(SerializationInfo info, StreamingContext context) : base(info, context)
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
