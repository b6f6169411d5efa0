using System;
using System.Runtime.Serialization;

/// <summary>
/// A file or document that does not follow its format.
/// </summary>
[Serializable]
public class InvalidFormatException : Exception
{
    public InvalidFormatException(string message)
        : base(message)
    {
    }

    public InvalidFormatException(string message, Exception inner)
        : base(message, inner)
    {
    }

    protected InvalidFormatException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
