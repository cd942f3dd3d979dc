// Stand-in for Xamarin.Essentials (not served by any registry): ScreenLock keeps the flag the app asks for.
namespace Xamarin.Essentials
{
    public static class ScreenLock
    {
        public static bool IsActive { get; private set; }

        public static void RequestActive() => IsActive = true;

        public static void RequestRelease() => IsActive = false;
    }
}
