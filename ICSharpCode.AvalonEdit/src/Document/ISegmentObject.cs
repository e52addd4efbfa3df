using SpecDesignerCommon;
using System;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>
    /// Defines a segmented object
    /// </summary>
    public interface ISegmentObject
    {
        /// <summary>
        /// Gets or sets the unique identifier for the segmented object
        /// </summary>
        Guid ID { get; set; }

        /// <summary>
        /// Gets the offset of the start of this text segment.
        /// </summary>
        int Offset { get; }

        /// <summary>
        /// Gets the offset where the text segment ends.
        /// </summary>
        /// <remarks>
        /// This property just calls <c>Offset + Length</c>.
        /// </remarks>
        int EndOffset { get; }

        /// <summary>
        /// Gets the length of the text segment.
        /// </summary>
        int Length { get; set; }

        /// <summary>
        /// Gets if the object is editable
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Gets the key of the object
        /// </summary>
        PackageKey Key { get; }

        /// <summary>
        /// Gets or sets the previous node
        /// </summary>
        SegmentObject PreviousNode { get; set; }

        /// <summary>
        /// Gets or sets the next node
        /// </summary>
        SegmentObject NextNode { get; set; }

        /// <summary>
        /// Gets or sets the parent node
        /// </summary>
        SegmentObject Parent { get; set; }

        /// <summary>
        /// Find an object using the specified <paramref name="id"/>
        /// </summary>
        /// <param name="id">The unique identifier for the item to find</param>
        /// <returns>A <see cref="SegmentObject"/> if it exists otherwise <c>null</c></returns>
        SegmentObject Find(Guid id);
    }
}
