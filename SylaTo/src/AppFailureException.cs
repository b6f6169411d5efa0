/*
 * Exception type for application failures, built on ApplicationException, that carries a message,
 * an inner exception, or both.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class AppFailureException : ApplicationException
{
    public AppFailureException(string message) : base(message)
    {
    }

    /// <summary>
    /// Uses the inner exception's full ToString text, stack trace included, as the message.
    /// </summary>
    public AppFailureException(Exception innerException) : this(innerException.ToString(), innerException)
    {
    }

    public AppFailureException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
