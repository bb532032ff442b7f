/*
 * Queues an action on the main thread and reports whether the caller is on it.
 */
using System;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IMainThread
    {
        void BeginInvokeOnMainThread(Action action);
        bool IsMainThread { get; }
    }
}
