// Stand-in for Xamarin.Forms (not served by any registry): a plain element tree with no renderer.
// Elements keep the properties the app sets and raise the events it handles; a host acts on them as a user does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class BindableProperty
    {
        public string PropertyName { get; }

        BindableProperty(string propertyName) => PropertyName = propertyName;

        public static BindableProperty Create(string propertyName) => new BindableProperty(propertyName);
    }

    public class Binding
    {
        public string Path { get; }

        public Binding(string path) => Path = path;
    }

    public abstract class BindableObject
    {
        readonly Dictionary<BindableProperty, Binding> bindings = new Dictionary<BindableProperty, Binding>();
        object bindingContext;

        public object BindingContext
        {
            get => bindingContext;
            set
            {
                bindingContext = value;
                foreach (var pair in bindings)
                    ApplyBinding(pair.Key, pair.Value);
                foreach (var child in ChildObjects())
                    child.BindingContext = value;
            }
        }

        internal virtual IEnumerable<BindableObject> ChildObjects() => Enumerable.Empty<BindableObject>();

        public void SetBinding(BindableProperty targetProperty, Binding binding)
        {
            bindings[targetProperty] = binding;
            ApplyBinding(targetProperty, binding);
        }

        void ApplyBinding(BindableProperty property, Binding binding)
        {
            if (bindingContext == null)
                return;
            var value = bindingContext.GetType().GetProperty(binding.Path)?.GetValue(bindingContext);
            GetType().GetProperty(property.PropertyName).SetValue(this, value?.ToString());
        }
    }

    public abstract class Element : BindableObject
    {
        public Element Parent { get; internal set; }

        public IEnumerable<Element> LogicalChildren => ChildObjects().OfType<Element>();

        internal T Adopt<T>(T child) where T : Element
        {
            if (child != null)
                child.Parent = this;
            return child;
        }

        internal static IEnumerable<BindableObject> Only(BindableObject child) => child == null ? Enumerable.Empty<BindableObject>() : new[] { child };
    }

    /// <summary>A list of child elements whose Parent is their owner.</summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;

        internal ElementCollection(Element owner) => this.owner = owner;

        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].Parent = null;
            item.Parent = owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    public class VisualElement : Element
    {
        public VisualElement() => Behaviors = new BehaviorCollection(this);

        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public double Width { get; } = -1;
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public Color BackgroundColor { get; set; } = Color.Default;
        public IList<Behavior> Behaviors { get; }
        public bool IsFocused { get; private set; }

        public bool Focus() => IsFocused = true;

        class BehaviorCollection : Collection<Behavior>
        {
            readonly VisualElement owner;

            public BehaviorCollection(VisualElement owner) => this.owner = owner;

            protected override void InsertItem(int index, Behavior item)
            {
                base.InsertItem(index, item);
                item.AttachTo(owner);
            }
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public Thickness Margin { get; set; }
        public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
        internal int Column, Row;
    }

    public abstract class Behavior : BindableObject
    {
        internal abstract void AttachTo(BindableObject bindable);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        internal override void AttachTo(BindableObject bindable) => OnAttachedTo((T)bindable);

        protected virtual void OnAttachedTo(T bindable)
        {
        }
    }

    public class TapGestureRecognizer
    {
        public event EventHandler Tapped;

        public void SendTapped(View sender) => Tapped?.Invoke(sender, EventArgs.Empty);
    }

    public class Easing
    {
        public static readonly Easing CubicIn = new Easing();
    }

    /// <summary>Animations end at once at their target.</summary>
    public static class ViewExtensions
    {
        public static Task<bool> RotateXTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            view.RotationX = rotation;
            return Task.FromResult(true);
        }

        public static Task<bool> RotateYTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            view.RotationY = rotation;
            return Task.FromResult(true);
        }
    }
}
