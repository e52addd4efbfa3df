using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Document
{
	public static class TextDocumentPeekers
	{
		public class MeasureCopyState
		{
			public Memory<char> TextBuffer;
			public int TextOffset;
			public int ByteLength;
			public int MaxCopyLength = -1;
		}

		public static void MeasureAndCopy(char[] documentBuffer, int offset, int count, object state)
		{
			var copyState = (MeasureCopyState)state;
			// Is the length of the chunk in UTF-8 bytes.
			var chunkLength = Encoding.UTF8.GetByteCount(documentBuffer, offset, count);
			// An empty TextBuffer means measure only, without copying.
			if (!copyState.TextBuffer.IsEmpty)
			{
				ReadOnlySpan<char> text = documentBuffer.AsSpan(offset, count);
				var destination = copyState.TextBuffer.Span.Slice(copyState.TextOffset);
				var textToCopy = GetCopyRange(text, copyState, count);
				textToCopy.CopyTo(destination);
				copyState.TextOffset += textToCopy.Length;
			}
			// Bytes are counted for the whole chunk even when copying is cut short, so ByteLength
			// measures the full text.
			copyState.ByteLength += chunkLength;
		}

		public static void Copy(char[] documentBuffer, int offset, int count, object state)
		{
			ReadOnlySpan<char> text = documentBuffer.AsSpan(offset, count);
			var copyState = (MeasureCopyState)state;
			if (!copyState.TextBuffer.IsEmpty)
			{
				var destination = copyState.TextBuffer.Span.Slice(copyState.TextOffset);
				var textToCopy = GetCopyRange(text, copyState, count);
				textToCopy.CopyTo(destination);
				copyState.TextOffset += textToCopy.Length;
			}
		}

		/// <summary>
		/// Returns the part of this chunk still allowed by MaxCopyLength. With MaxCopyLength 10,
		/// TextOffset 8 and count 5, only 2 chars are returned; once TextOffset reaches the limit,
		/// an empty span is returned.
		/// </summary>
		static ReadOnlySpan<char> GetCopyRange(ReadOnlySpan<char> text, MeasureCopyState copyState, int count)
		{
			// A value of -1 means no limit, so the whole chunk is copied.
			if (copyState.MaxCopyLength == -1)
				return text;
			int remaining = copyState.MaxCopyLength - copyState.TextOffset;
			if (remaining > 0)
				return text.Slice(0, Math.Min(remaining, count));
			return ReadOnlySpan<char>.Empty;
		}
	}
}
