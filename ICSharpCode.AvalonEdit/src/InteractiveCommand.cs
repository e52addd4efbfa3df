using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Reflection;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Trigger action that runs a command when its trigger fires. The command comes from Command
	/// or, if that is unset, from the associated object's public property named by CommandName.
	/// </summary>
	public class InteractiveCommand : TriggerAction<DependencyObject>
	{
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(InteractiveCommand), new UIPropertyMetadata(null));

		private string commandName;
		public string CommandName
		{
			get
			{
				ReadPreamble();
				return commandName;
			}
			set
			{
				if (CommandName != value)
				{
					// WritePreamble throws if this Freezable is frozen or used from another
					// thread, and WritePostscript raises its change notification.
					WritePreamble();
					commandName = value;
					WritePostscript();
				}
			}
		}

		protected override void Invoke(object parameter)
		{
			if (AssociatedObject != null)
			{
				ICommand command = ResolveCommand();

				// Execute runs only when CanExecute agrees for the same parameter.
				if ((command != null) && (command.CanExecute(parameter)))
				{
					command.Execute(parameter);
				}
			}
		}

		private ICommand ResolveCommand()
		{
			ICommand command = null;
			if (Command != null)
			{
				return Command;
			}
			else if (AssociatedObject != null)
			{
				IEnumerable<PropertyInfo> runtimeProps = AssociatedObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);                
				foreach (PropertyInfo prop in runtimeProps)
				{
					// The name match is ordinal, so it is case-sensitive. A null CommandName
					// matches nothing and no command runs. If several properties match, the last
					// one read wins.
					if (typeof(ICommand).IsAssignableFrom(prop.PropertyType) && string.Equals(prop.Name, CommandName, StringComparison.Ordinal))
					{
						command = (ICommand)prop.GetValue(AssociatedObject, null);
					}
				}
			}
			return command;
		}
	}
}
