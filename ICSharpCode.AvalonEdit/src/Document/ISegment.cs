/*
 * Defines the ways a range of document text is described, all keeping EndOffset = Offset + Length,
 * plus read access to a text. SimpleSegment is a fixed value with value equality. TextSegment has
 * a settable start and end, and its length is derived from them.
 */
using System;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// A range of the document text: Offset, Length and EndOffset = Offset + Length.
	/// </summary>
	public interface ISegment
	{
		int Offset { get; }
		int Length { get; }
		int EndOffset { get; }
	}

	/// <summary>
	/// Read access to a text.
	/// </summary>
	public interface ITextSource
	{
		string Text { get; }
		int TextLength { get; }
		char GetCharAt(int offset);
		string GetText(int offset, int length);
		string GetText(ISegment segment);
	}

	/// <summary>
	/// A fixed segment.
	/// </summary>
	public struct SimpleSegment : IEquatable<SimpleSegment>, ISegment
	{
		/// <summary>
		/// Marks "no segment". It equals only another segment with offset and length -1.
		/// </summary>
		public static readonly SimpleSegment Invalid = new SimpleSegment(-1, -1);

		public readonly int Offset, Length;

		int ISegment.Offset { get { return Offset; } }
		int ISegment.Length { get { return Length; } }

		public int EndOffset { get { return Offset + Length; } }

		public SimpleSegment(int offset, int length)
		{
			this.Offset = offset;
			this.Length = length;
		}

		public override int GetHashCode()
		{
			// Example: (5, 2) hashes to 5 + 20602 = 20607. Different segments can share a hash, so
			// Equals still decides.
			return Offset + 10301 * Length;
		}

		public override bool Equals(object obj)
		{
			return (obj is SimpleSegment) && Equals((SimpleSegment)obj);
		}

		public bool Equals(SimpleSegment other)
		{
			return this.Offset == other.Offset && this.Length == other.Length;
		}

		public static bool operator ==(SimpleSegment left, SimpleSegment right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(SimpleSegment left, SimpleSegment right)
		{
			return !left.Equals(right);
		}

		public override string ToString()
		{
			return "[Offset=" + Offset + ", Length=" + Length + "]";
		}
	}

	/// <summary>
	/// A segment with settable start and end.
	/// </summary>
	public class TextSegment : ISegment
	{
		public int StartOffset { get; set; }

		public int EndOffset { get; set; }

		public int Length
		{
			// Example: StartOffset 3 and EndOffset 10 give Length 7. Moving either end changes
			// Length.
			get { return EndOffset - StartOffset; }
		}

		/// <summary>
		/// Through the interface, Offset reads StartOffset.
		/// </summary>
		int ISegment.Offset { get { return StartOffset; } }
	}
}
