// Stand-in for Xamarin.Forms (not served by any registry): the value types and enums the app sets.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public readonly record struct Color(string Name)
    {
        public static readonly Color Default = new Color("Default");
        public static readonly Color AliceBlue = new Color("AliceBlue");
        public static readonly Color Azure = new Color("Azure");
        public static readonly Color Black = new Color("Black");
        public static readonly Color Blue = new Color("Blue");
        public static readonly Color Brown = new Color("Brown");
        public static readonly Color Green = new Color("Green");
        public static readonly Color LightGreen = new Color("LightGreen");
        public static readonly Color LightYellow = new Color("LightYellow");
        public static readonly Color MistyRose = new Color("MistyRose");
        public static readonly Color Red = new Color("Red");
        public static readonly Color Snow = new Color("Snow");
        public static readonly Color Transparent = new Color("Transparent");
        public static readonly Color White = new Color("White");
        public static readonly Color WhiteSmoke = new Color("WhiteSmoke");
    }

    public readonly record struct Thickness(double Left, double Top, double Right, double Bottom)
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public readonly record struct LayoutOptions(LayoutAlignment Alignment, bool Expands)
    {
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public readonly record struct GridLength(double Value, GridUnitType GridUnitType)
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public enum StackOrientation { Vertical, Horizontal }

    public enum TextAlignment { Start, Center, End }

    public enum FontAttributes { None, Bold, Italic }

    public enum NamedSize { Default, Micro, Small, Medium, Large, Body }

    public enum Aspect { AspectFit, AspectFill, Fill }

    public enum ToolbarItemOrder { Default, Primary, Secondary }

    public enum MasterBehavior { Default, Popover, Split, SplitOnLandscape, SplitOnPortrait }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    public class Keyboard
    {
        public static readonly Keyboard Default = new Keyboard();
        public static readonly Keyboard Numeric = new Keyboard();
        public static readonly Keyboard Text = new Keyboard();
    }

    public abstract class ImageSource
    {
        public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };

        public static implicit operator ImageSource(string file) => new FileImageSource { File = file };
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }

        public static implicit operator FileImageSource(string file) => new FileImageSource { File = file };
    }

    public class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
    }

    public class Command : ICommand
    {
        readonly Action execute;

        public Command(Action execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item)
        {
            Group = group;
            Item = item;
        }

        public object Group { get; }
        public object Item { get; }
    }
}
