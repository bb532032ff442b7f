// Stand-in for the phone's Xamarin.Forms platform layer: what Forms.Init and the renderers do on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Stub
{
    /// <summary>
    /// One call to <see cref="Init"/> makes Forms usable off a phone: platform services, device info,
    /// system resources, and the alerts and action sheets that pages raise.
    /// </summary>
    public static partial class PlatformStub
    {
        static readonly object Gate = new object();
        static readonly List<StubDialog> dialogs = new List<StubDialog>();
        static bool initialized;

        /// <summary>The dialogs raised so far, oldest first.</summary>
        public static IReadOnlyList<StubDialog> Dialogs
        {
            get { lock (Gate) return dialogs.ToList(); }
        }

        /// <summary>The dialogs still waiting for an answer, oldest first.</summary>
        public static IReadOnlyList<StubDialog> OpenDialogs
        {
            get { lock (Gate) return dialogs.Where(d => !d.IsAnswered).ToList(); }
        }

        public static void Init()
        {
            lock (Gate)
            {
                if (initialized)
                    return;
                initialized = true;
            }
            Device.PlatformServices = new StubPlatformServices();
            Device.Info = new StubDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, StubSystemResourcesProvider>();
            // Alerts and action sheets are only recorded, and their tasks finish when Choose or
            // StubDialog.Answer is called, not when a user taps a native dialog as with Forms on
            // Android.
            MessagingCenter.Subscribe<Page, AlertArguments>(Gate, Page.AlertSignalName,
                (page, args) => Show(new StubDialog(StubDialogKind.Alert, args.Title, args.Message,
                    new[] { args.Accept, args.Cancel }.Where(b => b != null), text => args.SetResult(text != null && text == args.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Gate, Page.ActionSheetSignalName,
                (page, args) => Show(new StubDialog(StubDialogKind.ActionSheet, args.Title, null,
                    (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null), args.SetResult)));
        }

        static void Show(StubDialog dialog)
        {
            lock (Gate)
                dialogs.Add(dialog);
        }

        /// <summary>Answers the oldest open dialog with a button's text.</summary>
        public static bool Choose(string text)
        {
            var dialog = OpenDialogs.FirstOrDefault();
            if (dialog == null)
                return false;
            dialog.Answer(text);
            return true;
        }

        /// <summary>Forgets the dialogs raised so far.</summary>
        public static void ClearDialogs()
        {
            lock (Gate)
                dialogs.Clear();
        }
    }

    public enum StubDialogKind { Alert, ActionSheet }

    /// <summary>An alert or action sheet as the phone would show it.</summary>
    public class StubDialog
    {
        readonly Action<string> answer;

        public StubDialog(StubDialogKind kind, string title, string message, IEnumerable<string> buttons, Action<string> answer)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons.ToList();
            this.answer = answer;
        }

        public StubDialogKind Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
        public bool IsAnswered { get; private set; }

        public void Answer(string text)
        {
            if (IsAnswered)
                return;
            IsAnswered = true;
            answer(text);
        }

        public override string ToString() =>
            $"[{Kind}] {Title}: {Message} ({string.Join(" | ", Buttons)})";
    }

    class StubPlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always light, whatever the system theme, unlike Forms on Android.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new StubTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Body: return 16;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default here, while Forms on Android looks it up among Android's
        /// named colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            Http.GetStreamAsync(uri);

        public IIsolatedStorageFile GetUserStoreForApplication() => new StubIsolatedStorage();

        // Nothing here calls Device.OpenUri; the Essentials stand-in records what the phone opens.
        public void OpenUriAction(Uri uri) { }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // The callback runs on a thread-pool thread, while Forms on Android runs it on the
            // main thread.
            timer = new Timer(_ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null, interval, interval);
        }

        public void QuitApplication() { }

        // A native control would measure its content; this one gives text a plain per-character width.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? string.Empty;
            var width = Math.Max(40, text.Length * 8);
            if (!double.IsInfinity(widthConstraint) && widthConstraint > 0)
                width = (int)Math.Min(width, widthConstraint);
            return new SizeRequest(new Size(width, 40));
        }
    }

    class StubTicker : Ticker
    {
        Timer timer;

        /// <summary>
        /// Frames come every 16 ms from a thread-pool timer, not from Android's animation frames as
        /// in Forms.
        /// </summary>
        protected override void EnableTimer() =>
            timer = new Timer(_ => SendSignals(), null, 0, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class StubDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class StubSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            // Each listed key gets the same empty Label style, while Forms on Android builds these
            // styles from the theme's text appearances.
            var plain = new Style(typeof(Label));
            foreach (var key in new[] { Device.Styles.BodyStyleKey, Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey,
                                        Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                resources[key] = plain;
            return resources;
        }
    }
}
