/*
 * Exception type with the usual three public constructors plus the protected one that rebuilds an
 * instance from SerializationInfo during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace briribex.history
{
    [Serializable]
    public class AlgoNotReadyException : Exception
    {
        public AlgoNotReadyException() { }
        public AlgoNotReadyException(string message) : base(message) { }
        public AlgoNotReadyException(string message, Exception inner) : base(message, inner) { }


        protected AlgoNotReadyException(
        SerializationInfo info,
        StreamingContext context) : base(info, context) { }
    }
}
