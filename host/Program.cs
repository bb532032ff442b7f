using System;
using System.Threading.Tasks;
using BrariNor.Xamarin.Authentication.SAML.ApiService;
using BrariNor.Xamarin.Authentication.SAML.Views;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi;
using BrariNor.Xamarin.Core.AppStart;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;

namespace BrariNor.Host
{
    /// <summary>
    /// Starts the app as the phone's launcher would. Argument: the registration server's base URL.
    /// Standard input stands for the touch screen (show, type NAME TEXT, tap NAME, choose TEXT, back, quit).
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length > 0)
                Constants.BASE_URL = args[0].EndsWith("/") ? args[0] : args[0] + "/";

            var app = Start();
            Console.WriteLine(Screen.Print(app));

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    var answer = await Screen.Run(app, line);
                    await Task.Delay(200);
                    Console.WriteLine(answer ?? Screen.Print(app));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
            }
            return 0;
        }

        public static Application Start()
        {
            PlatformStub.Init();
            PlatformCore.LogWriter = new ConsoleLogWriter();
            Peldavik.Xamarin.Database.Sqlite.SQLite.Initialize();
            IocHelper.RegisterSingleton<BrariNor.Xamarin.Authentication.SAML.IAuthenticator, BrariNor.Xamarin.Authentication.SAML.SamlAuthenticator>();
            IocHelper.RegisterSingleton<IAuthenticationApi, AuthenticationApi>();
            PlatformCore.Initialize("BRARINOR_HOST");

            var app = new ByApplication();
            app.MainPage = PlatformCore.Navigation;
            PlatformStub.LoadApplication(app);
            var home = new ContentPage { Title = "Home", Content = new Label { Text = "Signed in" } };
            // Sign-in reads the configuration that registration fetches, so its page is made when Registration moves on.
            var next = new ContentPage { Title = "Sign in" };
            PlatformCore.Navigation.Pushed += (sender, e) =>
            {
                if (e.Page == next)
                {
                    PlatformCore.Navigation.Navigation.InsertPageBefore(new AuthenticationPage(home), next);
                    PlatformCore.Navigation.Navigation.RemovePage(next);
                }
            };
            // A registered app goes on to sign-in at once, as it does on the phone's later starts.
            if (IocHelper.Resolve<IBYPlatformServices>().IsRegistrationDataLoaded)
                PlatformCore.Navigation.PushAsync(new AuthenticationPage(home)).Wait();
            else
                PlatformCore.Navigation.PushAsync(new RegistrationPage(next)).Wait();
            return app;
        }
    }
}
