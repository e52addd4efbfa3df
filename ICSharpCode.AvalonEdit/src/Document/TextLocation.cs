/*
 * Holds a 1-based line and column, with equality, hashing and an ordering that compares the line
 * first and the column only on equal lines. The struct is immutable, and each operator is built on
 * == and <.
 */
using System;
using System.Globalization;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// A line/column position; both are 1-based.
	/// </summary>
	public struct TextLocation : IComparable<TextLocation>, IEquatable<TextLocation>
	{
		/// <summary>
		/// The value (0,0) lies outside the 1-based range, so it can mark "no position", as
		/// EmptySelection does for its ends.
		/// </summary>
		public static readonly TextLocation Empty = new TextLocation(0, 0);

		readonly int line, column;

		public TextLocation(int line, int column)
		{
			this.line = line;
			this.column = column;
		}

		public int Line { get { return line; } }

		public int Column { get { return column; } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(Line {1}, Col {0})", this.column, this.line);
		}

		public override int GetHashCode()
		{
			return unchecked(191 * column.GetHashCode() ^ line.GetHashCode());
		}

		public override bool Equals(object obj)
		{
			return obj is TextLocation && (TextLocation)obj == this;
		}

		public bool Equals(TextLocation other)
		{
			return this == other;
		}

		public static bool operator ==(TextLocation left, TextLocation right)
		{
			return left.column == right.column && left.line == right.line;
		}

		public static bool operator !=(TextLocation left, TextLocation right)
		{
			return !(left == right);
		}

		public static bool operator <(TextLocation left, TextLocation right)
		{
			// Example: (2,50) < (3,1) because the line decides first, and (3,4) < (3,9) by column.
			return left.line < right.line || (left.line == right.line && left.column < right.column);
		}

		public static bool operator >(TextLocation left, TextLocation right)
		{
			return right < left;
		}

		public static bool operator <=(TextLocation left, TextLocation right)
		{
			return !(left > right);
		}

		public static bool operator >=(TextLocation left, TextLocation right)
		{
			return !(left < right);
		}

		/// <summary>
		/// Returns only -1, 0 or 1, so callers can't read a distance from the result.
		/// </summary>
		public int CompareTo(TextLocation other)
		{
			if (this == other)
				return 0;
			return this < other ? -1 : 1;
		}
	}
}
