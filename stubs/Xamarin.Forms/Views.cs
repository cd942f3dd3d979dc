// Stand-in for Xamarin.Forms (not served by any registry): layouts and views that keep what the app sets.
// A host acts as a user: SendClicked taps a button, setting Entry.Text types, SendNavigating/SendNavigated load a web page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    public class StackLayout : Layout
    {
        public StackLayout() => Children = new ElementCollection<View>(this);

        public ElementCollection<View> Children { get; }
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;

        internal override IEnumerable<BindableObject> ChildObjects() => Children;
    }

    public class Grid : Layout
    {
        public Grid() => Children = new GridChildren(this);

        public GridChildren Children { get; }
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public double ColumnSpacing { get; set; } = 6;
        public double RowSpacing { get; set; } = 6;

        public static int GetColumn(BindableObject view) => ((View)view).Column;

        public static int GetRow(BindableObject view) => ((View)view).Row;

        internal override IEnumerable<BindableObject> ChildObjects() => Children;

        public class GridChildren : ElementCollection<View>
        {
            internal GridChildren(Element owner) : base(owner)
            {
            }

            public void Add(View view, int left, int top)
            {
                view.Column = left;
                view.Row = top;
                Add(view);
            }
        }
    }

    public class ContentView : Layout
    {
        View content;

        public View Content { get => content; set => content = Adopt(value); }

        internal override IEnumerable<BindableObject> ChildObjects() => Only(content);
    }

    public class ScrollView : ContentView
    {
    }

    public class Frame : ContentView
    {
        public float CornerRadius { get; set; } = -1;
        public Color OutlineColor { get; set; } = Color.Default;
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text));

        public string Text { get; set; }
        public Color TextColor { get; set; } = Color.Default;
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
    }

    public class Entry : View
    {
        string text;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => text;
            set
            {
                var old = text;
                if (old == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
            }
        }

        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public double FontSize { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
    }

    public class Button : View
    {
        public event EventHandler Clicked;

        public string Text { get; set; }
        public FileImageSource Image { get; set; }
        public int BorderRadius { get; set; } = -1;
        public Color BorderColor { get; set; } = Color.Default;

        /// <summary>A user's tap: a disabled or hidden button takes none.</summary>
        public void SendClicked()
        {
            if (IsEnabled && IsVisible)
                Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; }
    }

    public class ProgressBar : View
    {
        public double Progress { get; set; }

        public Task<bool> ProgressTo(double value, uint length, Easing easing)
        {
            Progress = value;
            return Task.FromResult(true);
        }
    }

    public class Picker : View
    {
        public string Title { get; set; }
        public IList ItemsSource { get; set; }
        public object SelectedItem { get; set; }
    }

    public class Switch : View
    {
        public bool IsToggled { get; set; }
    }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(string url) => Url = url;

        public string Url { get; }
        public bool Cancel { get; set; }
    }

    public class WebNavigatedEventArgs : EventArgs
    {
        public WebNavigatedEventArgs(string url) => Url = url;

        public string Url { get; }
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }

        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatedEventArgs> Navigated;

        public void SendNavigating(WebNavigatingEventArgs args) => Navigating?.Invoke(this, args);

        public void SendNavigated(WebNavigatedEventArgs args) => Navigated?.Invoke(this, args);
    }

    public class DataTemplate
    {
        readonly Type type;

        public DataTemplate(Type type) => this.type = type;

        public object CreateContent() => Activator.CreateInstance(type);
    }

    public abstract class Cell : Element
    {
    }

    public class ViewCell : Cell
    {
        View view;

        public View View { get => view; set => view = Adopt(value); }

        internal override IEnumerable<BindableObject> ChildObjects() => Only(view);
    }

    public class ListView : View
    {
        public DataTemplate ItemTemplate { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public int RowHeight { get; set; } = -1;
        public bool IsPullToRefreshEnabled { get; set; }
        public bool IsRefreshing { get; set; }
        public object SelectedItem { get; set; }

        public event EventHandler Refreshing;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>The cells shown: one from ItemTemplate for each item, bound to it.</summary>
        public IList<Cell> TemplatedItems => (ItemsSource ?? new object[0]).Cast<object>().Select(item =>
        {
            var cell = (Cell)ItemTemplate.CreateContent();
            cell.Parent = this;
            cell.BindingContext = item;
            return cell;
        }).ToList();

        public void EndRefresh() => IsRefreshing = false;

        /// <summary>A user's tap on the row of that index.</summary>
        public void NotifyRowTapped(int index)
        {
            var item = ItemsSource.Cast<object>().ElementAt(index);
            SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(ItemsSource, item));
        }
    }
}
