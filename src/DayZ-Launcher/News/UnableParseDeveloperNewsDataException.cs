using System;
using System.Runtime.Serialization;

namespace Launcher.News
{
    /// <summary>
    /// The exception that is thrown when news client is unable to parse news data.
    /// </summary>
    [Serializable]
    public class UnableParseDeveloperNewsDataException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the UnableParseDeveloperNewsDataException.
        /// </summary>
        protected UnableParseDeveloperNewsDataException() { }

        /// <summary>
        /// Initializes a new instance of the UnableParseDeveloperNewsDataException class by using the
        /// specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnableParseDeveloperNewsDataException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Exception"/> class with a specified 
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception, 
        /// or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
        public UnableParseDeveloperNewsDataException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnableParseDeveloperNewsDataException"/> exception class 
        /// as an extension of another using serialization.
        /// </summary>
        /// <param name="info">The contextual information about the source or destination.</param>
        /// <param name="context">Describes the source and destination of the serialized stream 
        /// specified by <paramref name="info"/>.</param>
        protected UnableParseDeveloperNewsDataException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
