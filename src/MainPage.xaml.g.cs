// What the XAML build step generates from MainPage.xaml.
namespace RenneLor
{
    public partial class MainPage
    {
        void InitializeComponent() => Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MainPage));
    }
}
