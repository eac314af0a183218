/*
 * Exception type with no extra data of its own. It offers message, inner-exception and
 * serialization constructors, the last letting it pass through serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Graphs
{
    [Serializable]
    public class MissingNodesException : Exception
    {
        public MissingNodesException()
        {
        }

        public MissingNodesException(string message) : base(message)
        {
        }

        public MissingNodesException(string message, Exception inner) : base(message, inner)
        {
        }

        protected MissingNodesException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
