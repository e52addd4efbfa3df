using System;
using System.Collections.Generic;
using System.Linq;
using SpecDesigner.Infrastructure;
using SpecDesignerCommon;

namespace ICSharpCode.AvalonEdit.Document
{
    public class SegmentObject : ISegmentObject, ISegment
    {
        #region Members

        #region Key
        public PackageKey Key { get; private set; }
        #endregion

        protected List<SegmentObject> _children;

        #region Links
        private SegmentObject _previousNode;
        private SegmentObject _nextNode;
        #endregion


        #region Offset

        private int _offset;
        #endregion

        #region Length
        private int _length = 1;
        #endregion

        #region EndOffset

        private int _endOffset;
        #endregion

        protected bool _isEditable;


        #endregion

        #region Constructor

        public SegmentObject()
        {
            this.PreviousNode = null;
            this.NextNode = null;
            this.Parent = null;
        }
        public SegmentObject(PackageKey key, Guid id)
            : this()
        {
            this.Key = key;
            this.ID = id;
        }
        #endregion

        #region Properties
        #region Children

        /// <summary>
        /// Children가 있는지 반환한다
        /// </summary>
        public bool HasChild
        {
            get
            {
                // A missing list and an empty list both mean there are no children. Children stays
                // null until the first AddChild.
                if (_children == null)
                    return false;
                else if (_children.Count == 0)
                    return false;

                return true;
            }
        }

        public List<SegmentObject> Children
        {
            get { return _children; }
        }

        #endregion

        #region Links and Offset

        public SegmentObject PreviousNode
        {
            get { return this._previousNode; }
            set 
            {
                // Unhook the old neighbour first, so that a node only ever follows one
                // predecessor.
                if (this._previousNode != null)
                {
                    _previousNode.EndOffsetChanged -= OnEndOffsetChanged;
                }
                this._previousNode = value;
                if (this._previousNode != null)
                {
                    _previousNode.EndOffsetChanged += OnEndOffsetChanged;
                }
                // Offsets start at 1, so a node ends at EndOffset 10 and the next one starts at
                // 11.
                this.Offset = this._previousNode == null ? 1 : _previousNode.EndOffset + 1;
                this.EndOffset = GetEndOffset();
                // The first child starts where its parent starts, so it shares the parent's
                // predecessor.
                if (this.HasChild)
                    this._children.First().PreviousNode = this._previousNode;
            }
        }

        public SegmentObject NextNode
        {
            get { return this._nextNode; }
            set
            {
                this._nextNode = value;
                // The last child hands on to whatever follows the parent.
                if (this.HasChild)
                    this._children.Last().NextNode = this._nextNode;
            }
        }

        private int GetEndOffset()
        {
            return this.Offset + this.Length - 1;
        }

        private void OnEndOffsetChanged(object sender, EventArgs e)
        {
            SegmentObject Seg = sender as SegmentObject;
            this.Offset = Seg.EndOffset + 1;
            this.EndOffset = GetEndOffset();
        }

        public SegmentObject Parent { get; set; }

        public int Offset
        {
            get
            {
                return this._offset;
            }
            set
            {
                this._offset = value;
            }
        }
        #endregion

        #region ISegmentObject

        #region EndOffset

        public event EventHandler EndOffsetChanged;

        public int EndOffset
        {
            get {
                // A zero end means the node was never placed, because the PreviousNode setter in
                // the constructor already sets Offset 1 and EndOffset 1.
                if (_endOffset == 0)
                {
                    throw (new Exception("EndOffset = 0"));
                }
                return _endOffset; }
            set 
            {
                // This is the change in the end offset, not the old value. Nothing fires when the
                // end is unchanged, which stops the ripple along the chain.
                int endOffsetDelta = value - _endOffset;
                _endOffset = value;
                if (endOffsetDelta != 0)
                {
                    // The next node listens here and moves its own start. The change then runs
                    // down the chain, and the parent's length is counted again.
                    if (EndOffsetChanged != null)
                        EndOffsetChanged(this, EventArgs.Empty);

                    if (this.Parent != null)
                        this.Parent.CountLength();
                }
            }
        }
        #endregion

        #region ID
        public Guid ID { get; set; }
        #endregion

        #region Length

        public int Length
        {
            get { return _length; }
            set
            {
                // Lengths below 1 become 1, so EndOffset is never less than Offset. With Offset 11
                // and Length 5, EndOffset is 15.
                _length = Math.Max(value, 1);
                EndOffset = GetEndOffset();
            }
        }
        #endregion

        #region Editable
        public virtual bool IsEditable
        {
            get { return _isEditable; }
            private set { _isEditable = value; }
        }
        #endregion

        #endregion

        #endregion

        #region Methods
        public void AddChild(SegmentObject child)
        {
            if (_children == null)
                _children = new List<SegmentObject>();

            if (_children.Count > 0)
            {
                SegmentObject LastNote = _children.Last();

                // Later children chain onto the current last child. The first child takes the
                // parent's predecessor instead.
                child.PreviousNode = LastNote;
                LastNote.NextNode = child;
            }
            else
            {
                child.PreviousNode = this.PreviousNode;
            }

            child.NextNode = this.NextNode;
            child.Parent = this;
            // The child is added only after it is linked, so the recount sees its final length.
            ListAppend(child);
        }

        private void ListAppend(SegmentObject child)
        {
            _children.Add(child);
            CountLength();
        }

        /// <summary>
        /// This only runs when there are children. Lengths of 3 and 4 give the parent a length of
        /// 7, and its EndOffset follows from that.
        /// </summary>
        private void CountLength()
        {
            if (HasChild)
            {
                int Length = 0;
                foreach (SegmentObject seg in _children)
                {
                    Length += seg.Length;
                }
                this.Length = Length;
            }
        }

        public void AddChild(int offset, SegmentObject child)
        {
            // A filler fills the gap before the child. With Offset 5 and offset 9, the filler has
            // length 4 and covers 5 to 8, so the child starts at 9. The filler starts after any
            // existing children; if offset is not past that start, no filler is added.
            int start = HasChild ? _children.Last().EndOffset + 1 : this.Offset;
            if (start < offset) // add dummy if needed.
            {
                DummyObject dummy = new DummyObject();
                dummy.Length = offset - start;
                AddChild(dummy);
            }
            AddChild(child);
        }
        public void AddChild(Guid guid, int offset, int length, int endOffset)
        {
            if (Offset < offset)
            {
                var seg = new EditObject(this.Key, guid);
                seg.Offset = Offset;
                seg.Length = offset - Offset;
                this.AddChild(seg);
            }

            var segment = new EditObject(this.Key, guid);
            segment.Offset = offset;
            segment.Length = length;
            segment.IsMiddlePart = true;
            this.AddChild(segment);

            // EndOffset here is the parent's end after the earlier children were added, so the
            // trailing part covers whatever lies beyond it.
            if (EndOffset < endOffset)
            {
                var seg = new EditObject(this.Key, guid);
                seg.Offset = EndOffset + 1;
                seg.Length = endOffset - EndOffset;
                this.AddChild(seg);
            }
        }

        public void ChangeLength(int offset, int length)
        {
            // The offset counts only if it lies inside the segment, both ends included. A negative
            // length shrinks the segment, but never below 1.
            if (Offset <= offset && EndOffset >= offset)
                this.Length += length;
        }

        public SegmentObject Find(Guid id)
        {
            if (ID == id)
                return this;

            if (HasChild)
            {
                foreach (SegmentObject one in _children)
                {
                    // This returns the direct child whose subtree holds the id, not the deeper
                    // match.
                    if (one.Find(id) != null)
                        return one;
                }
            }

            return null;
        }

        /// <summary>
        /// This returns the deepest leaf that covers the offset, or null when the offset lies
        /// outside.
        /// </summary>
        public SegmentObject Find(int offset)
        {
            if (Offset <= offset && EndOffset >= offset)
            {
                if (HasChild == false)
                    return this;

                foreach (SegmentObject one in _children)
                {
                    SegmentObject ret = one.Find(offset);
                    if (ret != null)
                        return ret;
                }
            }

            return null;
        }

        public override int GetHashCode() { return this.ID.GetHashCode(); }

        #endregion

        #region Redefine

        public override string ToString()
        {
            return String.Format("[Length]{0}", Length);
        }

        /// <summary>
        /// Equals and GetHashCode compare ID (Equals also Length), but == also compares both
        /// offsets.
        /// </summary>
        public override bool Equals(object obj)
        {
            SegmentObject Seg = obj as SegmentObject;
            if (Seg != null && Seg.ID == this.ID && Seg.Length == this.Length)
                return true;
            return false;
        }

        public static bool operator ==(SegmentObject x, SegmentObject y)
        {
            // ReferenceEquals keeps these null checks from calling this operator again.
            if (ReferenceEquals(x, null))
            {
                return ReferenceEquals(y, null);
            }

            if (ReferenceEquals(y, null))
            {
                return ReferenceEquals(x, null);
            }

            return ((x.ID == y.ID) && (x.Length == y.Length) && (x.Offset == y.Offset) && (x.EndOffset == y.EndOffset));
        }

        public static bool operator !=(SegmentObject x, SegmentObject y)
        {
            if (x == y)
                return false;

            return true;
        }

        #endregion
    }

    public class SectionObject : SegmentObject
    {
        #region Constructor
        public SectionObject(PackageKey key, Guid id)
            : base(key, id)
        {
        }

        public override string ToString()
        {
            return String.Format("SectionObject[Start]{0}[End]{1}[Length]{2}", Offset, EndOffset, Length);
        }
        #endregion

        #region Properties
        public override bool IsEditable
        {
            get
            {
                return ResourceController.GetInstance().GetProgramInfo(Key).IsSectionEditable(ID);
            }
        }
        #endregion
    }

    public class EditObject : SegmentObject
    {
        #region Constructor
        public EditObject(PackageKey key, Guid id)
            : base(key, id)
        {
        }

        public override string ToString()
        {
            return String.Format("EditObject[{0}~{1}][Length]{2}", Offset, EndOffset, Length);
        }
        #endregion

        internal bool IsMiddlePart { get; set; }

        public override bool IsEditable
        {
            get
            {
                if (this.Parent != null)
                {
                    // The middle part added by AddChild(Guid, ...) is marked; otherwise Children[1]
                    // is taken. Only that part asks the program; the others return the stored flag.
                    int middle = this.Parent.Children.FindIndex(c => c is EditObject && ((EditObject)c).IsMiddlePart);
                    if (middle < 0)
                        middle = 1;
                    if (middle >= this.Parent.Children.Count || this.Parent.Children[middle] != this)
                        return _isEditable;
                    return ResourceController.GetInstance().GetProgramInfo(Key).IsADPEditable(ID);
                }
                else
                    return ResourceController.GetInstance().GetProgramInfo(Key).IsADPEditable(ID);
            }
        }
    }


    /// <summary>
    /// 단순 Dummy Object이다
    /// </summary>
    public class DummyObject : SegmentObject
    {
        public DummyObject()
        {
        }

        public override string ToString()
        {
            return String.Format("DummyObject[{0}~{1}][Length]{2}", Offset, EndOffset, Length);
        }
    }
}
