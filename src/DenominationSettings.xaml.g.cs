// What the XAML build step generates from DenominationSettings.xaml.
namespace RenneLor
{
    public partial class DenominationSettings
    {
        void InitializeComponent() => Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DenominationSettings));
    }
}
