// Stands in for System.Windows.Interactivity's trigger actions (the Blend behaviours library):
// an action attached to a dependency object and run by Invoke when its trigger fires.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedObjectCore
        {
            get { return associatedObject; }
        }

        /// <summary>
        /// Attaches the action to the object whose trigger runs it.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected T AssociatedObject
        {
            get
            {
                ReadPreamble();
                return (T)AssociatedObjectCore;
            }
        }
    }
}
