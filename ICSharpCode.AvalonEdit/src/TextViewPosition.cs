/*
 * Holds a position as a line, a column and a visual column, with value equality and ordering so
 * positions can be compared and used as keys. The Location property packs line and column into a
 * TextLocation. Constructors without a visual column store -1. Equality needs all three numbers to
 * match. Ordering compares the location first and uses the visual column only to break ties.
 */
using System;
using System.Globalization;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// A position in a text view: a document location plus the visual column (which may lie in
	/// virtual space past the line end; -1 when not known).
	/// </summary>
	public struct TextViewPosition : IEquatable<TextViewPosition>, IComparable<TextViewPosition>
	{
		int line, column, visualColumn;

		public TextLocation Location
		{
			get { return new TextLocation(line, column); }
			set
			{
				line = value.Line;
				column = value.Column;
			}
		}

		public int Line
		{
			get { return line; }
			set { line = value; }
		}

		public int Column
		{
			get { return column; }
			set { column = value; }
		}

		public int VisualColumn
		{
			get { return visualColumn; }
			set { visualColumn = value; }
		}

		public TextViewPosition(int line, int column, int visualColumn)
		{
			this.line = line;
			this.column = column;
			this.visualColumn = visualColumn;
		}

		public TextViewPosition(int line, int column)
			: this(line, column, -1)
		{
		}

		public TextViewPosition(TextLocation location, int visualColumn)
		{
			this.line = location.Line;
			this.column = location.Column;
			this.visualColumn = visualColumn;
		}

		public TextViewPosition(TextLocation location)
			: this(location, -1)
		{
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "[TextViewPosition Line={0} Column={1} VisualColumn={2}]", this.line, this.column, this.visualColumn);
		}

		public override int GetHashCode()
		{
			return unchecked(line * 127 + column * 31 + visualColumn);
		}

		public override bool Equals(object obj)
		{
			return obj is TextViewPosition && Equals((TextViewPosition)obj);
		}

		public bool Equals(TextViewPosition other)
		{
			return this.Line == other.Line && this.Column == other.Column && this.VisualColumn == other.VisualColumn;
		}

		public static bool operator ==(TextViewPosition left, TextViewPosition right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TextViewPosition left, TextViewPosition right)
		{
			return !(left.Equals(right));
		}

		public int CompareTo(TextViewPosition other)
		{
			// Line and column decide the order whenever they differ.
			int r = this.Location.CompareTo(other.Location);
			if (r != 0)
				return r;
			// At the same location the visual column breaks the tie, so an unknown visual column
			// (-1) sorts before any known one.
			return this.visualColumn.CompareTo(other.visualColumn);
		}
	}
}
