using System;

namespace Peldavik.Xamarin.Core.Network
{
    /// <summary>
    /// Allows devices to detect the presence and availability of a network connection. The network reachability APIs also allow the detection of the type of connection available and if it is metered or not.
    /// </summary>
    public interface INetworkService
    {
        /// <summary>
        /// Checks all network interfaces to determine if there is an active connection to the Internet
        /// </summary>
        /// <value><c>true</c> if current the Internet connection is available; otherwise, <c>false</c>.</value>
        bool IsConnected { get; }

        /// <summary>
        /// Reports changes in the device's network connectivity status to the internet.
        /// </summary>
        event EventHandler<bool> ConnectivityChanged;
    }
}
