// Stands in for the WPF designer core (outside code): designer extensions
// (ICSharpCode.WpfDesign.Extensions, ICSharpCode.WpfDesign.Extension). Only the members the designer parts call.
using System;
using System.Collections.ObjectModel;
using ICSharpCode.WpfDesign.Adorners;
using ICSharpCode.WpfDesign.Interfaces;

namespace ICSharpCode.WpfDesign.Extensions
{
    /// <summary>
    /// Names the component type an extension class applies to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExtensionForAttribute : Attribute
    {
        public ExtensionForAttribute(Type designedItemType)
        {
            DesignedItemType = designedItemType;
        }

        public Type DesignedItemType { get; private set; }
    }

    /// <summary>
    /// An extension attached to one design item.
    /// </summary>
    public abstract class DefaultExtension
    {
        public IDesignItem ExtendedItem { get; private set; }

        public IDesignContext Context
        {
            get { return ExtendedItem.Context; }
        }

        public ServiceContainer Services
        {
            get { return Context.Services; }
        }

        /// <summary>
        /// Attaches the extension to the item, then lets it initialize.
        /// </summary>
        protected internal void InitializeDefaultExtension(IDesignItem extendedItem)
        {
            ExtendedItem = extendedItem;
            OnInitialized();
        }

        protected internal virtual void OnInitialized()
        {
        }

        protected internal virtual void OnRemove()
        {
        }
    }

    /// <summary>
    /// An extension that shows adorners for its item.
    /// </summary>
    public abstract class AdornerProvider : DefaultExtension
    {
        private readonly Collection<AdornerPanel> adorners = new Collection<AdornerPanel>();

        public Collection<AdornerPanel> Adorners
        {
            get { return adorners; }
        }
    }

    /// <summary>
    /// Adorners shown for as long as the item is designed, selected or not.
    /// </summary>
    public abstract class DesignItemPermanentAdornerProvider : AdornerProvider
    {
    }
}

namespace ICSharpCode.WpfDesign.Extension
{
    /// <summary>
    /// Marks a property-grid editor for properties of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TypeEditorAttribute : Attribute
    {
        public TypeEditorAttribute(Type supportedPropertyType)
        {
            SupportedPropertyType = supportedPropertyType;
        }

        public Type SupportedPropertyType { get; private set; }
    }
}
