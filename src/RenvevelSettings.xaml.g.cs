// What the XAML build step generates from RenvevelSettings.xaml.
namespace RenneLor
{
    public partial class RenvevelSettings
    {
        void InitializeComponent() => Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(RenvevelSettings));
    }
}
