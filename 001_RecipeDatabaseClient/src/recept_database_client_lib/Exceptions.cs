/*
 * Client exceptions. PageNotFoundException carries no message. LoadErrorException, which
 * Client.GetFile throws after its last try, adds a newline and the inner exception's text to its
 * message.
 */
using System;
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient;

public class PageNotFoundException : Exception
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PageNotFoundException()
    {
            
    }
}

public class LoadErrorException : Exception
{
    private readonly Exception _inner;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LoadErrorException(string message)
        : base(message)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LoadErrorException(Exception inner)
        : base($"Inner message: {inner.Message}")
    {
        _inner = inner;
    }

    public override string Message
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // With the string constructor _inner is null, which concatenates as empty, so Message
            // ends with the newline.
            return base.Message + '\n' + _inner;
        }
    }
}
