// Stands in for the WPF designer core (outside code): the design item model and its services
// (ICSharpCode.WpfDesign, ICSharpCode.WpfDesign.Interfaces). Only the members the designer parts call.
using System;
using System.Collections.Generic;
using System.Windows;

namespace ICSharpCode.WpfDesign
{
    /// <summary>
    /// One element of the designed document: the component, the view shown for it on the design
    /// surface and the item that contains it.
    /// </summary>
    public interface IDesignItem
    {
        object Component { get; }

        UIElement View { get; }

        /// <summary>
        /// The containing item; null for the root. Set when the item changes its container.
        /// </summary>
        IDesignItem Parent { get; set; }

        Interfaces.IDesignContext Context { get; }

        /// <summary>
        /// The behaviour of the given kind attached to this item, or null.
        /// </summary>
        T GetBehavior<T>() where T : class;
    }

    /// <summary>
    /// Knows every design item of the document.
    /// </summary>
    public interface IComponentService
    {
        IEnumerable<IDesignItem> DesignItems { get; }
    }

    /// <summary>
    /// Holds the services of a design context by their type.
    /// </summary>
    public class ServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type serviceType, object serviceInstance)
        {
            services.Add(serviceType, serviceInstance);
        }

        public object GetService(Type serviceType)
        {
            object service;
            services.TryGetValue(serviceType, out service);
            return service;
        }

        public IComponentService Component
        {
            get { return (IComponentService)GetService(typeof(IComponentService)); }
        }
    }
}

namespace ICSharpCode.WpfDesign.Interfaces
{
    /// <summary>
    /// The context a design item lives in.
    /// </summary>
    public interface IDesignContext
    {
        ServiceContainer Services { get; }
    }

    public class DataErrorInfo
    {
        public DataErrorInfo(string errorText)
        {
            ErrorText = errorText;
        }

        public string ErrorText { get; private set; }
    }

    public class DataErrorInfoChangedEventArgs : EventArgs
    {
        public DataErrorInfoChangedEventArgs(DataErrorInfo error)
        {
            Error = error;
        }

        public DataErrorInfo Error { get; private set; }
    }

    /// <summary>
    /// A component that reports validation errors while it is designed.
    /// </summary>
    public interface IDataErrorControl
    {
        event EventHandler<DataErrorInfoChangedEventArgs> ErrorChanged;
    }
}
