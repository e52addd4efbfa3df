using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// Prevents clipboard deadlocks that occur when WPF's Clipboard.SetDataObject(copy: true)
	/// uses SetClipboardData(NULL) in its flush path, which sends deferred rendering requests
	/// to the owner's message pump using blocking SendMessage — freezing it entirely.
	/// </summary>
	/// <remarks>
	/// <para><b>Set path:</b> <c>Clipboard.SetDataObject(data, copy: false)</c> so WPF holds a
	/// live OLE reference.  On a background STA thread, wait for a quiet period so rapid
	/// successive sets coalesce, then <c>Clipboard.SetDataObject(data, copy: true)</c> flushes
	/// (renders DIBs, seals, releases).</para>
	/// </remarks>
	static class NonBlockingClipboardHelper
	{
		static volatile IDataObject s_pendingClipboardData;
		static readonly AutoResetEvent s_clipboardEvent;
		static readonly ManualResetEvent s_clipboardIdleEvent;

		static NonBlockingClipboardHelper()
		{
			s_clipboardEvent = new AutoResetEvent(false);
			// Starts signalled, so WaitForFlush returns true at once while nothing is pending.
			s_clipboardIdleEvent = new ManualResetEvent(initialState: true);
			var worker = new Thread(FlushWorker);
			// Clipboard calls need an STA thread.
			worker.SetApartmentState(ApartmentState.STA);
			// A background thread does not keep the process alive on exit.
			worker.IsBackground = true;
			worker.Name = "ClipboardFlush";
			worker.Start();
		}

		/// <summary>
		/// Fire-and-forget: sets the pending data with copy:false on the calling thread
		/// (instant — stores a reference only, no rendering) then signals the background
		/// thread which waits for a quiet period before doing the actual flush.
		/// </summary>
		public static void SetClipboardData(IDataObject data)
		{
			try
			{
				// A clipboard held by another process throws here; it is ignored and the flush is
				// still attempted.
				Clipboard.SetDataObject(data, copy: false);
			}
			catch (ExternalException)
			{
			}
			// Store the data before signalling, so the worker reads this value when it wakes.
			s_clipboardIdleEvent.Reset();
			s_pendingClipboardData = data;
			s_clipboardEvent.Set();
		}

		/// <summary>
		/// Blocks the calling thread until the background flush has completed, or until
		/// <paramref name="timeoutMs"/> milliseconds elapse.  Returns true if the flush
		/// completed within the timeout.
		/// </summary>
		public static bool WaitForFlush(int timeoutMs)
		{
			// A timeout of -1 waits indefinitely; returns false if the timeout elapses first.
			return s_clipboardIdleEvent.WaitOne(timeoutMs);
		}

		/// <summary>
		/// Coalesces rapid successive sets: wait for the event (idle), then drain any
		/// signals that arrive within 300 ms before writing to the real clipboard.
		/// The idle event is reset before the drain and set again only after the
		/// flush, so any caller waiting in WaitForFlush observes it only after the
		/// background thread truly finishes flushing.
		/// </summary>
		static void FlushWorker()
		{
			while (true)
			{
				s_clipboardEvent.WaitOne();
				// Reset before the quiet-period drain, so a WaitForFlush caller blocks until the
				// data written here has been flushed.
				s_clipboardIdleEvent.Reset();

				// Consume rapid successive sets before flushing once
				while (s_clipboardEvent.WaitOne(300));

				// Only the most recent data is flushed; earlier sets within the quiet period are
				// replaced by later ones.
				var data = s_pendingClipboardData;
				if (data != null)
				{
					try
					{
						Clipboard.SetDataObject(data, copy: true);
					}
					catch (ExternalException)
					{
					}
					s_clipboardIdleEvent.Set();
				}
			}
		}
	}
}
