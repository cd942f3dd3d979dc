// Stand-in for Xamarin.Forms (not served by any registry): the platform services and the host's start.
// The platform is "Android"; what would leave the app (an opened URI) is kept for the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms
{
    public static class Device
    {
        /// <summary>Every URI the app opened outside itself.</summary>
        public static readonly List<Uri> OpenedUris = new List<Uri>();

        public static string RuntimePlatform => "Android";

        public static void OpenUri(Uri uri)
        {
            lock (OpenedUris)
                OpenedUris.Add(uri);
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType) =>
            size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, _ => 16 };

        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) => Implementor = implementorType;

        public Type Implementor { get; }
    }

    /// <summary>Finds the app's [assembly: Dependency] classes.</summary>
    public static class DependencyService
    {
        static readonly Dictionary<Type, object> globalInstances = new Dictionary<Type, object>();
        static readonly Dictionary<Type, Type> implementors = new Dictionary<Type, Type>();

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            var implementor = Implementor(typeof(T));
            if (implementor == null)
                return null;
            if (fetchTarget == DependencyFetchTarget.NewInstance)
                return (T)Activator.CreateInstance(implementor);
            lock (globalInstances)
            {
                if (!globalInstances.TryGetValue(implementor, out var instance))
                    globalInstances[implementor] = instance = Activator.CreateInstance(implementor);
                return (T)instance;
            }
        }

        // Looked up once it is found, not on every call: the app's database calls all come through here.
        static Type Implementor(Type service)
        {
            lock (implementors)
            {
                if (!implementors.TryGetValue(service, out var implementor))
                {
                    implementor = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == typeof(DependencyService).Assembly.GetName().Name))
                        .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
                        .Select(d => d.Implementor)
                        .FirstOrDefault(service.IsAssignableFrom);
                    if (implementor != null)
                        implementors[service] = implementor;
                }
                return implementor;
            }
        }
    }

    /// <summary>The host's part: what an Android activity's LoadApplication does.</summary>
    public static class Forms
    {
        public static void LoadApplication(Application application)
        {
            application.SendStart();
            application.MainPage.SendAppearing();
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;

        public XamlCompilationOptions XamlCompilationOptions { get; }
    }

    public static class Extensions
    {
        static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2009/xaml";

        /// <summary>Loads the embedded .xaml whose x:Class is callingType; its root holds no children here.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var assembly = callingType.Assembly;
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")))
            {
                using var stream = assembly.GetManifestResourceStream(name);
                var root = XDocument.Load(stream).Root;
                if ((string)root.Attribute(x + "Class") == callingType.FullName)
                    return view;
            }
            throw new FileNotFoundException("No embedded XAML for " + callingType.FullName);
        }
    }
}
