// Stand-in for Xamarin.Forms (not served by any registry): pages, navigation and the application.
// Pages appear and disappear as Xamarin.Forms does it, so OnAppearing/OnDisappearing run; alerts go to the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }
        public FileImageSource Icon { get; set; }
        public ToolbarItemOrder Order { get; set; }
        public ICommand Command { get; set; }

        /// <summary>A user's tap on the item.</summary>
        public void Activate() => Command?.Execute(null);
    }

    public class Page : VisualElement
    {
        /// <summary>Every alert shown, for the host to read.</summary>
        public static readonly List<(string Title, string Message, string Accept, string Cancel)> Alerts = new List<(string, string, string, string)>();

        /// <summary>The host's answer to an alert with two buttons: true taps accept.</summary>
        public static bool AlertAnswer;

        public Page() => ToolbarItems = new ElementCollection<ToolbarItem>(this);

        public string Title { get; set; }
        public string BackgroundImage { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; }
        public bool IsAppeared { get; private set; }

        public INavigation Navigation
        {
            get
            {
                for (Element e = this; e != null; e = e.Parent)
                    if (e is NavigationPage navigationPage)
                        return navigationPage;
                throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
            }
        }

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            lock (Alerts)
                Alerts.Add((title, message, accept, cancel));
            return Task.FromResult(accept != null && AlertAnswer);
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        /// <summary>The child page shown with this one.</summary>
        internal virtual Page Shown => null;

        public void SendAppearing()
        {
            if (IsAppeared)
                return;
            IsAppeared = true;
            OnAppearing();
            Shown?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!IsAppeared)
                return;
            Shown?.SendDisappearing();
            IsAppeared = false;
            OnDisappearing();
        }

        internal void Show(Page old, Page now)
        {
            if (!IsAppeared)
                return;
            old?.SendDisappearing();
            now?.SendAppearing();
        }
    }

    public class ContentPage : Page
    {
        View content;

        public View Content { get => content; set => content = Adopt(value); }

        internal override IEnumerable<BindableObject> ChildObjects() => Only(content);
    }

    public class NavigationPage : Page, INavigation
    {
        readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root) => PushAsync(root);

        public Page CurrentPage => stack.LastOrDefault();
        public IReadOnlyList<Page> NavigationStack => stack;

        internal override Page Shown => CurrentPage;

        internal override IEnumerable<BindableObject> ChildObjects() => stack;

        public static void SetHasNavigationBar(BindableObject page, bool value)
        {
        }

        public static void SetTitleIcon(BindableObject page, FileImageSource value)
        {
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            var old = CurrentPage;
            page.Parent = this;
            stack.Add(page);
            Show(old, page);
            return Task.CompletedTask;
        }

        public void RemovePage(Page page)
        {
            if (page != CurrentPage)
            {
                stack.Remove(page);
                page.Parent = null;
                return;
            }
            if (stack.Count == 1)
                throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            stack.Remove(page);
            Show(page, CurrentPage);
        }
    }

    public class MasterDetailPage : Page
    {
        Page master, detail;
        bool isPresented;

        public event EventHandler IsPresentedChanged;

        public MasterBehavior MasterBehavior { get; set; }

        public Page Master { get => master; set => master = Adopt(value); }

        public Page Detail
        {
            get => detail;
            set
            {
                var old = detail;
                detail = Adopt(value);
                Show(old, value);
            }
        }

        public bool IsPresented
        {
            get => isPresented;
            set
            {
                if (isPresented == value)
                    return;
                isPresented = value;
                IsPresentedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Page Shown => detail;

        internal override IEnumerable<BindableObject> ChildObjects() => new BindableObject[] { master, detail }.Where(p => p != null);
    }

    public class TabbedPage : Page
    {
        Page currentPage;

        public TabbedPage() => Children = new ElementCollection<Page>(this);

        public ElementCollection<Page> Children { get; }

        public Page CurrentPage
        {
            get => currentPage ?? Children.FirstOrDefault();
            set
            {
                var old = CurrentPage;
                currentPage = value;
                Show(old, value);
            }
        }

        internal override Page Shown => CurrentPage;

        internal override IEnumerable<BindableObject> ChildObjects() => Children;
    }

    public class Application : Element
    {
        Page mainPage;

        public Application() => Current = this;

        public static Application Current { get; private set; }

        public Page MainPage { get => mainPage; set => mainPage = Adopt(value); }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void SendStart() => OnStart();
    }
}
