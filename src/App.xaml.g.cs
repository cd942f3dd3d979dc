// What the XAML build step generates from App.xaml.
namespace RenneLor
{
    public partial class App
    {
        void InitializeComponent() => Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(App));
    }
}
