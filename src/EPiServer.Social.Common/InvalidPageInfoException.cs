using System;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// Indicates that the page asked for by a query is not valid.
    /// </summary>
    public class InvalidPageInfoException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="InvalidPageInfoException"/>.
        /// </summary>
        /// <param name="message">What is wrong with the page.</param>
        public InvalidPageInfoException(string message) : base(message)
        {
        }
    }
}
