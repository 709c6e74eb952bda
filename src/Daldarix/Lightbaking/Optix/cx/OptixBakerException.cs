/*
 * An Exception subclass adding no state; each of its three constructors forwards to the matching
 * Exception base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Daldarix.Lightbaking.Optix.cx
{
    [Serializable]
    public class OptixBakerException : Exception
    {
        /// <summary>
        /// Deserialization constructor: the base rebuilds message and inner-exception state from
        /// info.
        /// </summary>
        protected OptixBakerException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        public OptixBakerException(string message) : base(message)
        {
        }

        public OptixBakerException()
        {
        }
    }
}
