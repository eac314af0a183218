/*
 * Exception thrown by DependencyGraph.SortTopologically when nodes remain that cannot be layered
 * because of a dependency cycle. It offers the usual message, inner-exception and serialization
 * constructors.
 */
using System;
using System.Runtime.Serialization;


namespace Launcher.Extensions.Graphs
{
    [Serializable]
    public class CyclicDependencyException : Exception
    {
        public CyclicDependencyException() { }
        public CyclicDependencyException(string message) : base(message) { }
        public CyclicDependencyException(string message, Exception inner) : base(message, inner) { }
        protected CyclicDependencyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
