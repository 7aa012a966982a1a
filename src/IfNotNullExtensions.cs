using System;
using System.Linq;

/// <summary>
/// It's generally better to return a default or throw an exception
/// than silently not do anything or return null from a method,
/// but I'm using these extensions to be safe (as Unity might return null).
/// </summary>
public static class IfNotNullExtensions
{
    /// <summary>
    /// Function that returns a value if not null
    /// </summary>
    /// <typeparam name="T">The type of object this is run on</typeparam>
    /// <typeparam name="U">The type of product object</typeparam>
    /// <param name="t">The object to check his value before executing the function</param>
    /// <param name="function">The function to execute if 'this' object is not null</param>
    /// <returns>U, if 'this' object is not null, otherwise default U</returns>
    public static U IfNotNull<T, U>(this T t, Func<T, U> function)
    {
        // On null input the function is not called; the result is null for reference types and
        // zero or false for value types.
        return t != null ? function(t) : default(U);
    }
    /// <summary>
    /// Action that invokes an action if not null
    /// </summary>
    /// <typeparam name="T">The type of object this is run on</typeparam>
    /// <param name="t">The object to check his value</param>
    /// <param name="action">The action to execute if 'this' object is not null</param>
    public static void IfNotNull<T>(this T t, Action action)
    {
        if (t != null)
        {
            action();
        }
    }

    /// <summary>
    /// An extension method to raise events if at least one subscriber
    /// is subscribed to it.
    /// 
    /// Must be in the format void OnPropertyChanged(object sender, EventArgs e)
    /// For handling events subscribed to
    /// </summary>
    /// <param name="handler"></param>
    /// <param name="sender"></param>
    public static void SafeInvoke(this EventHandler handler, object sender)
    {
        // The handler parameter is a copy of the delegate, so an unsubscribe on another thread
        // cannot turn it null between the check and the call.
        if (handler != null)
        {
            // Handlers always receive EventArgs.Empty, never a null args object.
            handler(sender, EventArgs.Empty);
        }
    }

    /// <summary>
    /// An extension method to raise events if at least one subscriber
    /// is subscribed to it.
    /// 
    /// Must be in the format void OnPropertyChanged(object sender, EventArgs e)
    /// For handling events subscribed to
    /// </summary>
    /// <typeparam name="TEventArgs"></typeparam>
    /// <param name="handler"></param>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public static void SafeInvoke<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs e) where TEventArgs : EventArgs
    {
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public static EventHandler FirstMatchingHandler(this EventHandler handler, Func<Delegate, bool> predicate)
    {
        if (handler != null)
        {
            var invocationList = handler.GetInvocationList();

            // "as" yields null when the first match is not an EventHandler, and FirstOrDefault
            // yields null when nothing matches.
            var matchingHandler = invocationList.FirstOrDefault(predicate) as EventHandler;
            return matchingHandler;
        }
        return null;
    }
}
