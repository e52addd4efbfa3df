/*
 * Small WPF helpers for the editor: clamping a double, building a Typeface and FormattedText from
 * an element's text settings, measuring one device pixel, a substring view, and a base for typed
 * weak event managers. The text helpers read the element's TextBlock attached properties, so their
 * output matches the element's font unless the caller passes its own values. WeakEventManagerBase
 * keeps one manager per TManager type in WPF's manager registry. It forwards the untyped start and
 * stop calls to the typed abstract overloads that the derived manager supplies.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Utils
{
	static class ExtensionMethods
	{
		/// <summary>
		/// Forces the value to stay between minimum and maximum.
		/// </summary>
		public static double CoerceValue(this double value, double minimum, double maximum)
		{
			// Min runs before Max, so when minimum exceeds maximum the result is minimum:
			// CoerceValue(5, 10, 3) gives Max(Min(5, 3), 10) = 10.
			return Math.Max(Math.Min(value, maximum), minimum);
		}

		/// <summary>
		/// The typeface from the element's inherited font properties.
		/// </summary>
		public static Typeface CreateTypeface(this FrameworkElement fe)
		{
			// These TextBlock attached font properties inherit down the element tree, so the
			// typeface follows the nearest ancestor that sets them.
			return new Typeface((FontFamily)fe.GetValue(TextBlock.FontFamilyProperty),
			                    (FontStyle)fe.GetValue(TextBlock.FontStyleProperty),
			                    (FontWeight)fe.GetValue(TextBlock.FontWeightProperty),
			                    (FontStretch)fe.GetValue(TextBlock.FontStretchProperty));
		}

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> elements)
		{
			foreach (T e in elements)
				collection.Add(e);
		}
	}

	/// <summary>
	/// Creates FormattedText in the text formatting mode of the element.
	/// </summary>
	public static class TextFormatterFactory
	{
		public static FormattedText CreateFormattedText(FrameworkElement element, string text, Typeface typeface, double? emSize, Brush foreground)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (text == null)
				throw new ArgumentNullException("text");
			// Each null argument falls back to the element's own value, so a caller can override
			// just the size or just the brush.
			if (typeface == null)
				typeface = element.CreateTypeface();
			if (emSize == null)
				emSize = TextBlock.GetFontSize(element);
			if (foreground == null)
				foreground = TextBlock.GetForeground(element);
			// The element's formatting mode and DPI scale are passed so this text measures and
			// renders like the element's other text. Flow direction is fixed to left to right, and
			// the culture is the current one.
			return new FormattedText(
				text,
				System.Globalization.CultureInfo.CurrentCulture,
				FlowDirection.LeftToRight,
				typeface,
				emSize.Value,
				foreground,
				null,
				TextOptions.GetTextFormattingMode(element),
				VisualTreeHelper.GetDpi(element).PixelsPerDip
			);
		}
	}

	/// <summary>
	/// Sizes of one device pixel, for snapping drawings to whole pixels.
	/// </summary>
	public static class PixelSnapHelpers
	{
		public static Size GetPixelSize(Visual visual)
		{
			if (visual == null)
				throw new ArgumentNullException("visual");
			PresentationSource source = PresentationSource.FromVisual(visual);
			if (source != null) {
				// TransformFromDevice maps device pixels to device-independent units; at 150%
				// scaling M11 is 1/1.5, about 0.667, so one pixel is about 0.667 units wide.
				Matrix matrix = source.CompositionTarget.TransformFromDevice;
				return new Size(matrix.M11, matrix.M22);
			} else {
				// A visual that is not connected to a presentation source gets one unit per pixel.
				return new Size(1, 1);
			}
		}

		public static double Round(double value, double pixelSize)
		{
			// Snaps to the nearest multiple of pixelSize: 10.3 with pixel size 0.667 gives about
			// 15.44, which rounds to 15 and returns about 10.0. Exact halves round away from zero.
			return pixelSize * Math.Round(value / pixelSize, MidpointRounding.AwayFromZero);
		}
	}

	/// <summary>
	/// A part of a string.
	/// </summary>
	public struct StringSegment : IEquatable<StringSegment>
	{
		readonly string text;
		readonly int offset;
		readonly int count;

		public StringSegment(string text, int offset, int count)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			if (offset < 0 || offset > text.Length)
				throw new ArgumentOutOfRangeException("offset");
			// The segment must end within the string: for "abc" with offset 1, a count of up to 2
			// is accepted.
			if (offset + count > text.Length)
				throw new ArgumentOutOfRangeException("count");
			this.text = text;
			this.offset = offset;
			this.count = count;
		}

		public StringSegment(string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			this.text = text;
			this.offset = 0;
			this.count = text.Length;
		}

		public string Text { get { return text; } }

		public int Offset { get { return offset; } }

		public int Count { get { return count; } }

		public override bool Equals(object obj)
		{
			return obj is StringSegment && Equals((StringSegment)obj);
		}

		public bool Equals(StringSegment other)
		{
			// Equality compares string instances, not contents, so segments over two equal but
			// separate strings are unequal.
			return object.ReferenceEquals(this.text, other.text) && offset == other.offset && count == other.count;
		}

		public override int GetHashCode()
		{
			// The default struct has null text, which both this method and ToString treat as
			// empty.
			return (text == null ? 0 : text.GetHashCode()) ^ offset ^ count;
		}

		public override string ToString()
		{
			return text == null ? string.Empty : text.Substring(offset, count);
		}
	}

	/// <summary>
	/// A weak event manager for one event of one source type; the derived manager says how to
	/// hook the event.
	/// </summary>
	public abstract class WeakEventManagerBase<TManager, TEventSource> : WeakEventManager
		where TManager : WeakEventManagerBase<TManager, TEventSource>, new()
		where TEventSource : class
	{
		protected WeakEventManagerBase()
		{
		}

		public static void AddListener(TEventSource source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(TEventSource source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		protected sealed override void StartListening(object source)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			StartListening((TEventSource)source);
		}

		protected sealed override void StopListening(object source)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			StopListening((TEventSource)source);
		}

		protected abstract void StartListening(TEventSource source);

		protected abstract void StopListening(TEventSource source);

		protected static TManager CurrentManager
		{
			get
			{
				Type managerType = typeof(TManager);
				// GetCurrentManager returns the manager registered for this exact type. On the
				// first call there is none, so one is created and registered for every later call
				// to reuse.
				TManager manager = (TManager)GetCurrentManager(managerType);
				if (manager == null) {
					manager = new TManager();
					SetCurrentManager(managerType, manager);
				}
				return manager;
			}
		}
	}
}
