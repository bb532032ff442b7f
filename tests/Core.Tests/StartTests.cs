/*
 * Checks a first start of Core: after PlatformCore.Initialize the app version is saved in
 * preferences and the strings are loaded, so "Register" resolves through PlatformResources and
 * through Rx.
 */
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Localization;
using Xunit;

namespace BrariNor.Core.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSavesTheAppVersionAndLoadsTheStrings()
        {
            Phone.Start();
            Constants.BASE_URL = "http://127.0.0.1:9/";

            PlatformCore.Initialize("TEST");

            Assert.Equal("1.0.0", IocHelper.Resolve<IPrefrencesService>().Get(Constants.AppVersion, "", false));
            Assert.Equal("Register", PlatformResources.GetResource("Register"));
            Assert.Equal("Register", "Register".Rx());
        }
    }
}
