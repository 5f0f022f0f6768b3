/*
 * Signals that the segments given to the line-ordering extension form a closed loop or cannot be
 * linked into one chain; the reason text is kept in ErrorMessage.
 */
using System;
using System.Runtime.Serialization;

namespace AlneNex.One.GeometryLibrary
{
    [Serializable]
    public class ClosedShapeException : Exception
    {
        /// <summary>
        /// The text is stored only in ErrorMessage; the base Exception gets no message, so Message
        /// shows the framework's default text.
        /// </summary>
        public ClosedShapeException(string errorMsg)
        {
            this.ErrorMessage = errorMsg;
        }

        protected ClosedShapeException(SerializationInfo info, StreamingContext context) : base(info, context)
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
