using System;

// This attribute is required for using mono AOT for Unity iPhone.
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	/// <summary>
	/// The type argument only lets the attribute be written; it is never stored.
	/// </summary>
	public MonoPInvokeCallbackAttribute(Type type) {}
}
