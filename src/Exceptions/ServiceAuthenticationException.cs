/*
 * Exception that stores an optional content string in Content; neither constructor sets the base
 * Message.
 */
using System;

namespace Mobility.Exceptions
{
    public class ServiceAuthenticationException : Exception
    {
        public string Content { get; }

        public ServiceAuthenticationException()
        {
        }

        public ServiceAuthenticationException(string content)
        {
            Content = content;
        }
    }
}
