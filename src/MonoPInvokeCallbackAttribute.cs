using System;

/// <summary>
/// AOT compilation matches this attribute by name so static methods can serve as native callbacks.
/// The type argument is not stored.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MonoPInvokeCallbackAttribute"/> class.
    /// </summary>
    /// <param name="type">The type of the P/Invoke callback.</param>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
