/*
 * PlatformResources fills a static key-to-text table from the embedded resource strings. When the
 * device is online, it then overwrites existing entries with registration labels fetched for the
 * device language. GetResource, the Rx extension and the XAML TranslateExtension all read that
 * table and return an empty string for unknown keys. Until Init has run, every lookup returns an
 * empty string.
 */
using BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Model.Registration;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariNor.Xamarin.Core.Localization
{
    public static class PlatformResources
    {
        /// <summary>
        /// The table is shared by all lookups. It starts empty and is filled only by Init.
        /// </summary>
        private static Dictionary<string, string> _resources = new Dictionary<string, string>();
        public static async Task Init()
        {
            // Any exception from loading or fetching is swallowed, so the table keeps whatever
            // entries were added before the failure.
            try
            {
                ResourceManager rm = new ResourceManager("BrariNor.Xamarin.Core.Localization.JazframeworkResource", typeof(JazframeworkResource).Assembly);

                 // Loads the invariant-culture resource set with createIfNotExists and tryParents
                 // both true, which gives the neutral strings.
                 var allValues = rm.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true);
                // Clearing first lets a repeated Init rebuild from the embedded strings, which
                // also drops earlier server overrides before they are fetched again.
                _resources.Clear();
                foreach (System.Collections.DictionaryEntry x in allValues)
                {
                    _resources.Add(x.Key.ToString(), x.Value.ToString());
                }
                // Runs after the embedded strings are loaded so that the server labels can
                // overwrite them.
                await GetRegistrationLabels();
            }
            catch (Exception)
            {
            }
        }

        private static async Task GetRegistrationLabels()
        {
            // Resolved before the connectivity check because only the offline branch uses it.
            IDisplayService _displayService = IocHelper.Resolve<IDisplayService>();
            // Connectivity is checked once here. When offline, no request is made and the embedded
            // strings stay in place.
            var networkStatus = IocHelper.Resolve<BrariNor.Xamarin.Core.Network.INetworkService>().IsConnected;
            if (networkStatus)
            {
                try
                {

                    var _registrationSrv = IocHelper.Resolve<IRegistrationApi>();
                    var _nativeHelper = IocHelper.Resolve<INativeHelpers>();
                    var registeredLabels = new RegistrationLangRequestModel
                    {
                        Locale = _nativeHelper.GetDeviceLanguage()
                    };
                    var resultLang = await _registrationSrv.GetRegistrationLabelsAsync(registeredLabels);

                    // A null result leaves the table unchanged. A null label list inside a
                    // non-null result throws, and the catch below swallows it.
                    if (resultLang != null)
                    {
                        foreach (var item in resultLang.RegistrationLabels)
                        {
                            // Only keys already present are replaced. For example, a server label
                            // named Ok overwrites an existing Ok entry, while a name missing from
                            // the embedded strings is dropped.
                            if (_resources.ContainsKey(item.Name))
                            {
                                _resources[item.Name] = item.Value;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // The offline alert uses the compiled JazframeworkResource strings directly, with
                // an empty title, so it does not depend on the table.
                await _displayService.DisplayAlert("", JazframeworkResource.Connectivity_Issue, JazframeworkResource.Ok);
            }
        }

        /// <summary>
        /// An unknown key returns string.Empty. A null key makes the dictionary throw
        /// ArgumentNullException, which TranslateExtension guards against.
        /// </summary>
        public static string GetResource(string resourceKey)
        {
            if (_resources.ContainsKey(resourceKey))
            {
                return _resources[resourceKey];
            }
			else
			{
                return string.Empty;
			}

        }

        /// <summary>
        /// Extension form of GetResource, so "Ok".Rx() returns the same text as GetResource("Ok").
        /// </summary>
        public static string Rx( this string resourceKey)
        {
            return GetResource(resourceKey);
        }
    }

    /// <summary>
    /// ContentProperty lets XAML pass Text as the extension's unnamed argument.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        /// <summary>
        /// A null Text, or any exception during the lookup, yields "", so XAML never receives null
        /// from this extension.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            try
            {
                return PlatformResources.GetResource(Text);
            }
            catch
            {
                return "";
            }
        }
    }
}
