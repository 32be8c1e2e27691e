/*
 * Defines a serializable exception type whose constructors only pass message, inner exception or
 * serialized data on to the base Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

[Serializable]
public class UnexpectedExecutionException : Exception
{
    public UnexpectedExecutionException()
    {
    }

    public UnexpectedExecutionException(string message) : base(message)
    {
    }

    public UnexpectedExecutionException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// Runs during deserialization; the type adds no fields, so the base constructor restores all
    /// state.
    /// </summary>
    protected UnexpectedExecutionException(
        SerializationInfo info,
        StreamingContext context) : base(info, context)
    {
    }
}
