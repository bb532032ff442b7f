/*
 * The current network access, the connection profiles and connectivity-change notifications come
 * through IConnectivity by forwarding to the static Xamarin.Essentials Connectivity class. No
 * state is held here.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class ConnectivityImplementation : IEssentialsImplementation, IConnectivity
    {
        NetworkAccess IConnectivity.NetworkAccess => Connectivity.NetworkAccess;

        IEnumerable<ConnectionProfile> IConnectivity.ConnectionProfiles => Connectivity.ConnectionProfiles;

        /// <summary>
        /// Handlers are attached to the static Essentials event, so a subscriber stays registered
        /// until removed, through any instance.
        /// </summary>
        event System.EventHandler<ConnectivityChangedEventArgs> IConnectivity.ConnectivityChanged
        {
            add => Connectivity.ConnectivityChanged += value;
            remove => Connectivity.ConnectivityChanged -= value;
        }
    }
}
