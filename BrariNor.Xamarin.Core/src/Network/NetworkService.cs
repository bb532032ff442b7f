/*
 * Reports whether the device has internet access and relays platform connectivity changes as a
 * ConnectivityChanged event carrying that bool. The constructor resolves IConnectivity from the
 * container and subscribes to its change event, and Dispose unsubscribes. When
 * Device.RuntimePlatform is "Test", no connectivity source is resolved and IsConnected always
 * reports true.
 */
using System;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.Network
{
    public class NetworkService : INetworkService
    {
        public event EventHandler<bool> ConnectivityChanged;

        public bool IsConnected => this.IsInternetAvailable();

        /// <summary>
        /// Set only on the "Test" platform, in which case Connectivity stays null.
        /// </summary>
        private readonly bool IsUnknownPlatfrom;

        private readonly IConnectivity Connectivity;

        public NetworkService()
        {
            // Returning early skips resolving IConnectivity and the event subscription.
            if (Device.RuntimePlatform.Equals("Test"))
            {
                this.IsUnknownPlatfrom = true;
                return;
            }

            this.Connectivity = IocHelper.Resolve<IConnectivity>();
            this.Connectivity.ConnectivityChanged += this.Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, global::Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            if (this.ConnectivityChanged != null && !this.IsUnknownPlatfrom)
            {
                // Sends the recomputed IsConnected value rather than anything from the event args.
                this.ConnectivityChanged.Invoke(this, this.IsInternetAvailable());
            }
        }

        /// <summary>
        /// Checks for network connectivity
        /// </summary>
        private bool IsInternetAvailable()
        {
            if (this.IsUnknownPlatfrom)
            {
                return true;
            }

            // Only full internet access counts; local-only, constrained, none or unknown access
            // all give false.
            if (this.Connectivity.NetworkAccess == global::Xamarin.Essentials.NetworkAccess.Internet)
            {
                return true;
            }

            return false;
        }

        public void Dispose()
        {
            this.Connectivity.ConnectivityChanged -= this.Connectivity_ConnectivityChanged;
        }
    }
}
