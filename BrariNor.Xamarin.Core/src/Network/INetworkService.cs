using System;

namespace BrariNor.Xamarin.Core.Network
{
    /// <summary>
    /// INetworkService interface
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    /// Implements the <see cref="System.IDisposable" />
    public interface INetworkService : IDisposable
    {
        /// <summary>
        /// Raised with true only when network access is Internet.
        /// </summary>
        event EventHandler<bool> ConnectivityChanged;

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        bool IsConnected { get; }
    }
}
