using System;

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
}
