using System;
using System.Threading;

namespace ICSharpCode.AvalonEdit.Utils
{
	/// <summary>
	/// Disposable helper methods.
	/// </summary>
	internal sealed class CallbackOnDispose : IDisposable
	{
		/// <summary>
		/// Cleared on the first Dispose, which also drops the reference to the callback.
		/// </summary>
		private Action action;

		/// <summary>
		/// Creates an IDisposable instance that invokes the specified action upon disposal.
		/// </summary>
		public CallbackOnDispose(Action action)
		{
			// Rejected here so Dispose always has a callback to run once.
			if (action == null)
				throw new ArgumentNullException("action");
			this.action = action;
		}
		
		/// <summary>
		/// Invokes the callback.
		/// </summary>
		public void Dispose()
		{
			// ensures the action is called only once
			Action act = Interlocked.Exchange(ref action, null);
			// Null on any later or concurrent Dispose, so repeated disposal does nothing.
			if (act != null)
				act();
		}
	}
}
