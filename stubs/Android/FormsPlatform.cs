// Stand-in for Xamarin.Forms.Platform.Android (its Android build cannot load here): Forms.Init installs headless
// platform services on the main loop; FormsAppCompatActivity shows the app; PickerRenderer and ExportRenderer as the
// head uses them. It is Android's part only: it reads the real Xamarin.Forms element tree and renders nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        /// <summary>handler: the element type; target: its renderer.</summary>
        public ExportRendererAttribute(Type handler, Type target) { HandlerType = handler; TargetType = target; }
        public Type HandlerType { get; }
        public Type TargetType { get; }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        public static Context Context { get; private set; }
        static string[] Flags = new string[0];

        public static void SetFlags(params string[] flags) => Flags = flags;

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (Looper.MainLooper == null) Looper.PrepareMainLooper();
            Ticker.SetDefault(null);
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, MemoryDeserializer>();
            Platform.Android.Platform.Register_Renderers();
            IsInitialized = true;
        }
    }

    sealed class AndroidDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// The screen sizes and the scale of 3 are fixed in this stub. Xamarin.Forms on Android
        /// takes them from the device's display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Gives an empty dictionary in this stub, so the Device.Styles keys have no system styles.
        /// Xamarin.Forms on Android fills them from the platform's text appearances.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    sealed class MemoryDeserializer : IDeserializer
    {
        /// <summary>
        /// Application.Properties live only in memory in this stub and are lost when the process
        /// ends. Xamarin.Forms saves them to a file in the app's isolated storage.
        /// </summary>
        IDictionary<string, object> Stored = new Dictionary<string, object>();
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult(Stored);
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) { Stored = new Dictionary<string, object>(properties); return Task.CompletedTask; }
    }

    sealed class LooperTicker : Ticker
    {
        int Generation;
        protected override void EnableTimer()
        {
            int run = ++Generation;
            void Tick() { if (run != Generation) return; SendSignals(); Looper.MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16)); }
            Looper.MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
        }
        protected override void DisableTimer() => Generation++;
    }

    sealed class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;
        /// <summary>
        /// Always Light in this stub. Xamarin.Forms on Android reads the night mode of the current
        /// configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);
        public Ticker CreateTicker() => new LooperTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Subtitle: return 18;
                case NamedSize.Header: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Throws in this stub, so nothing loads from a URI. Xamarin.Forms on Android downloads the
        /// stream with HttpClient.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("no network on this device");
        /// <summary>
        /// Throws in this stub. Xamarin.Forms on Android returns an isolated storage file for the
        /// app.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Only writes the URI to the console in this stub. Xamarin.Forms on Android starts an
        /// activity with a view intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("opened " + uri);
        public void QuitApplication() => Platform.Android.Platform.Activity?.Finish();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Tick() { if (callback()) Looper.MainLooper.PostDelayed(Tick, interval); }
            Looper.MainLooper.PostDelayed(Tick, interval);
        }

        // No native views: a view measures as a line of text.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(Math.Min(200, widthConstraint), 20));
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>The renderer of a Picker: Control is the native field.</summary>
    public class PickerRenderer
    {
        public PickerRenderer() { }
        public EditText Control { get; private set; }
        public Picker Element { get; private set; }
        public global::Android.Content.Res.Resources Resources => Platform.Activity?.Resources ?? new global::Android.Content.Res.Resources();

        protected virtual void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            if (e.NewElement != null && Control == null) Control = new EditText();
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        public void SetElement(Picker element)
        {
            Picker old = Element;
            if (old != null) old.PropertyChanged -= Element_PropertyChanged;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<Picker>(old, element));
            element.PropertyChanged += Element_PropertyChanged;
        }

        void Element_PropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);
    }

    /// <summary>What the platform does for the pages: enables them (alerts), tracks the visible page, answers scroll requests.</summary>
    public static class Platform
    {
        public static FormsAppCompatActivity Activity { get; internal set; }
        public static Dictionary<Type, Type> Renderers { get; } = new Dictionary<Type, Type>();
        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();
        static readonly PropertyInfo Is_Platform_Enabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        static Page Shown_Page;
        static bool Subscribed;

        internal static void Register_Renderers()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (ExportRendererAttribute export in assembly.GetCustomAttributes<ExportRendererAttribute>())
                    Renderers[export.HandlerType] = export.TargetType;
            if (Subscribed) return;
            Subscribed = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Platform), Page.AlertSignalName, (page, args) => Alerts.Add(args));
        }

        /// <summary>The page in view: the top modal page, else the shell's current page.</summary>
        public static Page Current_Page()
        {
            Page page = Application.Current?.MainPage;
            if (page == null) return null;
            if (page.Navigation.ModalStack.Count > 0) return page.Navigation.ModalStack.Last();
            return Leaf(page);
        }

        static Page Leaf(Page page)
        {
            switch (page)
            {
                case FlyoutPage flyout: return Leaf(flyout.Detail);
                case NavigationPage navigation: return navigation.CurrentPage == null ? navigation : Leaf(navigation.CurrentPage);
                default: return page;
            }
        }

        /// <summary>Called after the main loop ran: pages get enabled, the page in view hears Appearing/Disappearing.</summary>
        public static void Update()
        {
            Page main = Application.Current?.MainPage;
            if (main == null) return;
            foreach (Page page in All_Pages(main))
            {
                if (!(bool)Is_Platform_Enabled.GetValue(page)) { Is_Platform_Enabled.SetValue(page, true); page.Layout(new Rectangle(0, 0, 360, 640)); }
                Answer_Scrolls(page);
            }
            Page current = Current_Page();
            if (current == Shown_Page) return;
            Shown_Page?.SendDisappearing();
            Shown_Page = current;
            current?.SendAppearing();
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ScrollView, object> Scroll_Views = new System.Runtime.CompilerServices.ConditionalWeakTable<ScrollView, object>();

        /// <summary>A scroll request moves the view at once and reports it finished, as the native view would.</summary>
        static void Answer_Scrolls(Element element)
        {
            if (element is ScrollView scroll && !Scroll_Views.TryGetValue(scroll, out _))
            {
                Scroll_Views.Add(scroll, null);
                IScrollViewController controller = scroll;
                controller.ScrollToRequested += (s, e) =>
                {
                    Point target = e.Mode == ScrollToMode.Element ? controller.GetScrollPositionForElement((VisualElement)e.Element, e.Position) : new Point(e.ScrollX, e.ScrollY);
                    controller.SetScrolledPosition(target.X, target.Y);
                    controller.SendScrollFinished();
                };
            }
            foreach (Element child in ((IElementController)element).LogicalChildren) Answer_Scrolls(child);
        }

        static IEnumerable<Page> All_Pages(Page page)
        {
            yield return page;
            IEnumerable<Page> children = page switch
            {
                FlyoutPage flyout => new[] { flyout.Flyout, flyout.Detail },
                NavigationPage navigation => navigation.Navigation.NavigationStack,
                _ => Enumerable.Empty<Page>()
            };
            foreach (Page child in children.Concat(page.Navigation.ModalStack).Where(p => p != null && p != page))
                foreach (Page inner in All_Pages(child)) yield return inner;
        }
    }

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }
        Application Forms_Application;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Platform.Activity = this;
        }

        protected void LoadApplication(Application application)
        {
            Forms_Application = application;
            Application.Current = application;
            application.SendStart();
            Platform.Update();
        }

        protected override void OnResume()
        {
            base.OnResume();
            Platform.Update();
        }

        /// <summary>As Xamarin.Forms on Android: an open side menu closes; else the page decides; a navigation stack pops; at the root the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (Forms_Application?.MainPage is FlyoutPage flyout && flyout.IsPresented) { flyout.IsPresented = false; return; }
            if (Forms_Application?.MainPage?.SendBackButtonPressed() ?? false) return;
            base.OnBackPressed();
        }
    }
}
