using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Data;

namespace ICSharpCode.WpfDesign.Designer.Xaml
{
    /// <summary>
    /// Watches one dependency property on a source by binding it one-way to a private proxy
    /// property, then relays proxy changes to the callback and to Changed.
    /// </summary>
    public sealed class XamlPropertyListener : DependencyObject, IDisposable
    {
        /// <summary>
        /// Shared by all listeners, so each watched property gets one PropertyPath that later
        /// listeners reuse.
        /// </summary>
        private static readonly ConcurrentDictionary<DependencyProperty, PropertyPath> Cache =
            new ConcurrentDictionary<DependencyProperty, PropertyPath>();

        private static readonly DependencyProperty ProxyProperty = DependencyProperty.Register(
            "PropertyListener",
            typeof(object),
            typeof(XamlPropertyListener),
            new PropertyMetadata(null, OnSourceChanged));

        private readonly Action<DependencyPropertyChangedEventArgs> onChanged;

        private bool disposed;

        public DependencyProperty Property { get; private set; }

        public XamlPropertyListener(DependencyObject source, DependencyProperty property,
            Action<DependencyPropertyChangedEventArgs> onChanged = null)
        {
            Property = property;
            Binding = new Binding
            {
                Source = source,
                Path = Cache.GetOrAdd(property, x => new PropertyPath(x)),
                Mode = BindingMode.OneWay
            };
            // onChanged is assigned after SetBinding, so a change raised while the binding first
            // reads the source reaches neither the callback, which is still null, nor Changed,
            // which has no subscribers yet.
            BindingExpression = (BindingExpression)BindingOperations.SetBinding(this, ProxyProperty, Binding);
            this.onChanged = onChanged;
        }

        public event EventHandler<DependencyPropertyChangedEventArgs> Changed;

        public BindingExpression BindingExpression { get; private set; }

        public Binding Binding { get; private set; }

        public DependencyObject Source => (DependencyObject)Binding.Source;

        public void Dispose()
        {
            // Repeated Dispose calls do nothing.
            if (disposed) return;

            // disposed is set before the binding is cleared, so a proxy change caused by clearing
            // is ignored by OnSourceChanged.
            disposed = true;

            BindingOperations.ClearBinding(this, ProxyProperty);

            Binding = null;
            BindingExpression = null;
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listener = (XamlPropertyListener)d;
            // A change to null is never relayed.
            if (listener.disposed || e.NewValue == null) return;
            // The callback gets args rebuilt with the watched Property; Changed gets the original
            // args, whose Property is the private proxy.
            listener.onChanged?.Invoke(
                new DependencyPropertyChangedEventArgs(listener.Property, e.OldValue, e.NewValue));
            listener.OnChanged(e);
        }

        private void OnChanged(DependencyPropertyChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }
    }
}
