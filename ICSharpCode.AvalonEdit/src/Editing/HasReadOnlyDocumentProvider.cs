using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using SpecDesigner.Infrastructure;
using SpecDesigner.Infrastructure.Event;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Keeps two ordered lists of line ranges over one document: add-points (ADP) and sections
    /// (SEC). Offsets here are 1-based line numbers, not character offsets.
    /// </summary>
    public class HasReadOnlyDocumentProvider : IReadOnlySectionProvider
    {
        #region 欄位

        private TextDocument _document;
        /// <summary>
        /// Line count seen after the last change; the difference to the current count tells whether
        /// lines were added (positive) or removed (negative).
        /// </summary>
        private int lineCountBeforeChanged;
        private List<SegmentObject> _list = new List<SegmentObject>();
        private List<SegmentObject> _sectionList = new List<SegmentObject>();
        /// <summary>
        /// Section IDs touched by edits outside ADP mode; may hold duplicates, which
        /// GetDirtySegments removes.
        /// </summary>
        private List<Guid> _dirtyList = new List<Guid>();
        
        #endregion

        #region 建構子

        public HasReadOnlyDocumentProvider(TextDocument document)
        {
            _document = document;
        }
        
        #endregion

        #region 實作 IReadOnlySectionProvider 介面

        /// <summary>
        /// Must take the line count before subscribing, otherwise the first change computes its
        /// line difference from zero.
        /// </summary>
        public void Attached()
        {
            lineCountBeforeChanged = _document.LineCount;
            _document.Changed += _document_Changed;
        }

        /// <summary>
        /// Unsubscribes before clearing so no change event runs against emptied lists.
        /// </summary>
        public void Dettached()
        {
            _document.Changed -= _document_Changed;
            Clear();
        }

        /// <summary>
        /// Runs after every document change and keeps the stored line ranges in step with it.
        /// Publishing events here can edit the text again and re-enter this handler, so line-count
        /// changes are handled apart from same-count edits.
        /// </summary>
        void _document_Changed(object sender, DocumentChangeEventArgs e)
        {
            var insertedLine = _document.GetLineByOffset(e.Offset);
            // A line number, used as the "offset" of every segment lookup below.
            int changedLineNumber = insertedLine.LineNumber;
            //(註2) 加入偵測行數(lineCount)的變化，接著通知修改或是刪除，發出的事件會造成內文的異動，
            //會再次遞迴本方法，所以不可將行數差異改變的通知併入下面「其他情況」的處理中
            var lineCountDiff = _document.LineCount - lineCountBeforeChanged;  //行數差異，正數則是新增，負數則是刪除
            lineCountBeforeChanged = _document.LineCount;
            // True when the change landed in an existing add-point, which suppresses the create
            // notification further down.
            bool wannaRemovalAndInsertion = false;
            if (lineCountDiff != 0) 
            {
                var curNode = FindContains(changedLineNumber);
                if (curNode != null)
                {
                    wannaRemovalAndInsertion = true;

                    int oldEndOffset = curNode.EndOffset;
                    // Outside ADP mode the containing node is simply stretched or shrunk by the
                    // line difference.
                    if ((_document.Type & ContentType.ADP) != ContentType.ADP)  //ADP模式，只會是EDITABLE
                    {
                        curNode.ChangeLength(changedLineNumber, lineCountDiff);
                    }
                    else
                    {
                        if (curNode is EditObject && curNode.HasChild) //ADP模式下若為AddPoint，且包含區段(不包含插入\n的情況)
                        {
                            // The add-point is removed once the edit leaves it with no lines of
                            // its own: one line remains if it is the last node, zero otherwise.
                            if ((null == curNode.NextNode && curNode.Length + lineCountDiff == 1) ||
                                (null != curNode.NextNode && curNode.Length + lineCountDiff == 0))
                            {
                                var nextNode = curNode.NextNode;
                                var previousNode = curNode.PreviousNode;
                                // Unlinks the node from both neighbours and clears its own links
                                // so it no longer takes part in lookups.
                                _list.Remove(curNode);

                                if (previousNode != null)
                                {
                                    previousNode.NextNode = nextNode;
                                }
                                if (nextNode != null)
                                {
                                    nextNode.PreviousNode = previousNode;
                                }
                                curNode.Parent = null;
                                curNode.PreviousNode = null;
                                curNode.NextNode = null;

                                //連同Text一起移除(原來)舊的區段
                                if ((_document.Type & ContentType.OPEN) != ContentType.OPEN)
                                {
                                    var removeFuncInfo = new SpecDesigner.Infrastructure.Event.RemoveFunctionInformation(curNode.ID);
                                    EventController.GetInstance().GetEvent<RemoveFunctionModelEvent>().Publish(removeFuncInfo);
                                }
                            }
                            else
                            {
                                // A pure insertion at the add-point's first line is treated as new
                                // content, so the create event fires instead.
                                if (curNode.Offset == insertedLine.LineNumber && e.RemovalLength == 0)
                                {
                                    wannaRemovalAndInsertion = false;
                                }
                                else //插入的情況可以直接修改長度
                                {
                                    //不同區段長度調整
                                    SegmentObject tempNode = curNode.Find(changedLineNumber);

                                    //找出小區段，修改長度
                                    if (tempNode.EndOffset != changedLineNumber || tempNode.IsEditable ||
                                        (e.InsertedText != "\n" && e.InsertedText != Environment.NewLine))
                                    {
                                        // For a read-only one-line tail child receiving text with
                                        // "\a", the length change goes to the child on the line
                                        // before it.
                                        if (!tempNode.IsEditable && e.InsertedText.Contains("\a") && tempNode.Length == 1 && null == tempNode.NextNode)
                                        {
                                            tempNode = curNode.Find(tempNode.Offset - 1);

                                            //插入的情況可以直接修改長度
                                            tempNode.ChangeLength(tempNode.Offset, lineCountDiff);
                                           
                                            //長度異動之後要檢查所有資訊再發通知
                                            var modifyInfoLine = new ModifyFunctionInformation();
                                            // The notification carries the whole add-point's text,
                                            // read after its length was adjusted.
                                            modifyInfoLine.ID = curNode.ID;
                                            modifyInfoLine.RemoveContent = e.RemovedText;
                                            modifyInfoLine.InsertContent = e.InsertedText;
                                            modifyInfoLine.Offset = e.Offset;
                                            modifyInfoLine.Text = GetText(curNode.ID);

                                            if ((_document.Type & ContentType.OPEN) != ContentType.OPEN)
                                            {
                                                EventController.GetInstance().GetEvent<ModifyFunctionModelEvent>().Publish(modifyInfoLine);
                                            }

                                        }
                                        else
                                        {
                                            tempNode.ChangeLength(changedLineNumber, lineCountDiff);
                                            //長度異動之後要檢查所有資訊再發通知
                                            var modifyInfoDef = new ModifyFunctionInformation();
                                            modifyInfoDef.ID = curNode.ID;
                                            modifyInfoDef.RemoveContent = e.RemovedText;
                                            modifyInfoDef.InsertContent = e.InsertedText;
                                            modifyInfoDef.Offset = e.Offset;
                                            modifyInfoDef.Text = GetText(curNode.ID);

                                            if ((_document.Type & ContentType.OPEN) != ContentType.OPEN)
                                            {
                                                EventController.GetInstance().GetEvent<ModifyFunctionModelEvent>().Publish(modifyInfoDef);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (curNode is DummyObject)//ADP模式下，若為Dummy
                        {
                            // In a dummy range only a newline typed at its last line counts as
                            // part of it; other edits are reported as new content.
                            if (oldEndOffset != changedLineNumber || (e.InsertedText != "\n" && e.InsertedText != Environment.NewLine))
                            {
                                wannaRemovalAndInsertion = false;
                            }
                        }
                        else
                        {
                            curNode.ChangeLength(changedLineNumber, lineCountDiff);
                        }
                    }
                }

                //修改節段
                SegmentObject sectionNode = Find(ContentType.SEC, changedLineNumber);
                if (sectionNode != null)
                {
                    sectionNode.ChangeLength(changedLineNumber, lineCountDiff);
                }

                //判斷內容是否是新增的
                if (!wannaRemovalAndInsertion && e.Offset > 0 && (_document.Type & ContentType.OPEN) != ContentType.OPEN)
                {
                    var createFuncInfo = new CreateFunctionInformation(e.InsertedText, e.Offset);
                    EventController.GetInstance().GetEvent<CreateFunctionModelEvent>().Publish(createFuncInfo);
                }
            }
            else
            {
                //有時候貼上行號與行數，不會偵測到定義稿與定義稿之間的地方異動跟刪除，所以下面多偵測一個狀況是行數差異為0
                if (e.RemovalLength != 0)
                {
                    var editableNode = Find(ContentType.ADP, changedLineNumber);
                    if (null != editableNode && editableNode is EditObject)
                    {
                        var modifyInfo = new ModifyFunctionInformation();
                        modifyInfo.ID = editableNode.ID;
                        modifyInfo.RemoveContent = e.RemovedText;
                        modifyInfo.InsertContent = e.InsertedText;
                        modifyInfo.Offset = e.Offset;
                        modifyInfo.Text = GetText(editableNode.ID);
                        if ((_document.Type & ContentType.OPEN) != ContentType.OPEN)
                        {
                            EventController.GetInstance().GetEvent<ModifyFunctionModelEvent>().Publish(modifyInfo);
                        }
                    }
                }
            }
            // Taken again after all handling so the next change measures from the current
            // count.
            lineCountBeforeChanged = _document.LineCount;   //清除之前的行數計數

            //紀錄變動項目
            //這邊將每個區塊更動的 ID 都抓出來
            if ((_document.Type & ContentType.ADP) == ContentType.ADP)
            {
                //Clear dirty datas.
                if (_dirtyList.Count > 0)
                {
                    _dirtyList.Clear();
                }
            }
            else
            {
                //編輯內容時，下儲存時再 Clear
                var sectionNode = FindContains(ContentType.SEC, changedLineNumber);
                if (!(sectionNode is DummyObject) && null != sectionNode)
                {
                    _dirtyList.Add(sectionNode.ID);
                }
            }
        }

        /// <summary>
        /// Each section ID appears once even if it was edited many times.
        /// </summary>
        public IEnumerable<Guid> GetDirtySegments()
        {
            return _dirtyList.Distinct();
        }

        public void ClearDirtySegments()
        {
            _dirtyList.Clear();
        }

        /// <summary>
        /// 取得是否可輸入
        /// </summary>
        /// <param name="offset">位移量</param>
        /// <returns>回傳是否可以輸入</returns>
        public bool CanInsert(int offset)
        {
            // READONLY and OPEN decide for the whole document; only other types look at segments.
            ContentType docType = _document.Type;
            switch (docType)
            {
                case ContentType.READONLY:  //只讀的情況，全部都不可以輸入
                    {
                        return false;
                    }
                case ContentType.OPEN:
                    {
                        return true;
                    }
            }

            //一般編輯及編輯稿
            var lineNumber = _document.GetLineByOffset(offset).LineNumber;
            SegmentObject containsNode = null, containsAddpoint = null;

            //先找出是否為AddPoint，若是再找區段內容
            foreach (var addpoint in _list)
            {
                containsAddpoint = addpoint.Find(lineNumber);
                if (containsAddpoint != null)
                {
                    break;
                }
            }

            // Any line inside a dummy range is locked in ADP mode.
            if (containsAddpoint is DummyObject && _document.Type == ContentType.ADP)
            {
                //1.在DUMMY區塊裡
                return false;
            }
            else if (containsAddpoint is EditObject)
            {
                return _document.Type == ContentType.ADP && containsAddpoint.IsEditable;
            }
            else //3.Section
            {
                // Lines outside every add-point fall through to section lookup; a section wins
                // only in SEC mode.
                containsNode = containsAddpoint;
                foreach (var section in _sectionList)
                {
                    containsNode = section.Find(lineNumber);
                    if (containsNode != null)
                    {
                        break;
                    }
                }

                if (null == containsNode || containsNode is DummyObject)
                {
                    return false;
                }
                else
                {
                    return _document.Type == ContentType.SEC && containsNode.IsEditable;
                }
            }
        }

        /// <summary>
        /// Returns null when the line lies in no add-point and no section.
        /// </summary>
        public bool? IsEditable(int offset)
        {
            var line = _document.GetLineByOffset(offset);
            var containsNode = Find(line.LineNumber);
            if (containsNode is EditObject)  //AddPoint
            {
                // A top-level add-point that is not editable reports true; every other add-point
                // reports false.
                if ((null == containsNode.Parent) && !containsNode.IsEditable)
                {
                    //只有Add Point可為不可編輯
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (containsNode is SectionObject) //編輯稿與定義稿
            {
                return containsNode.IsEditable;
            }

            return null;
        }

        /// <summary>
        /// Offset is a 1-based line number. Inside an existing segment the new one is inserted
        /// before it; otherwise it is appended, with a dummy filling any gap.
        /// </summary>
        public void AddDeletableSegments(int offset, SegmentObject segToAdd)
        { 
            if (null == segToAdd)
            {
                throw new ArgumentException("SegmentObject");
            }

            SegmentObject containsSegment = FindContains(offset);

            if (containsSegment != null)
            {               
                Insert(_document.Type, containsSegment, segToAdd);
                return;        
            }

            SegmentObject previousSegment = Find(offset - 1);
            if (null == previousSegment)
            {
                if (_list.Count > 0)
                {
                    //沒有前一個節點，檢查是否為首節點
                    SegmentObject lastSegment = _list[_list.Count - 1];
                    DummyObject firstDummy = new DummyObject();
                    // Fills lines between the last segment and the new one: last ending at 5,
                    // offset 9 gives length 3 (lines 6-8).
                    firstDummy.Length = (offset - 1) - (lastSegment.EndOffset + 1) + 1;
                    AddLast(ContentType.ADP, firstDummy);
                }
                else
                {
                    //此情況必須要補 Dummy
                    DummyObject dummy = new DummyObject();
                    // No segments yet, so the dummy covers lines 1 to offset-1: offset 4 gives
                    // length 3.
                    dummy.Length = offset - 1;
                    AddLast(ContentType.ADP, dummy);
                }                
            }

            AddLast(ContentType.ADP, segToAdd);
        }

        /// <summary>
        /// Sections are only ever appended; Insert rejects SEC.
        /// </summary>
        public void AddSection(int offset, SectionObject section)
        {
            SegmentObject previousSegment = Find(ContentType.SEC, offset - 1);
            if (null == previousSegment)
            {
                if (_sectionList.Count > 0)
                {
                    //沒有前一個節點，檢查是否為首節點
                    SegmentObject lastSegment = _sectionList[_sectionList.Count - 1];
                    DummyObject firstDummy = new DummyObject();
                    firstDummy.Length = (offset - 1) - (lastSegment.EndOffset + 1) + 1;
                    AddLast(ContentType.SEC, firstDummy);
                }
                else
                {
                    //沒有前一個節點，必須要補Dummy
                    DummyObject dummy = new DummyObject();
                    dummy.Length = offset - 1;
                    AddLast(ContentType.SEC, dummy);
                }
            }

            // Null when a dummy was just added; AddLast then relinks to the real last node.
            section.PreviousNode = previousSegment;
            AddLast(ContentType.SEC, section);
        }

        public string GetText(Guid id)
        {
            return GetText(ContentType.ADP, id);
        }

        /// <summary>
        /// Returns from the start of the first line to the end of the last, without the final line
        /// break. Throws when the ID is unknown.
        /// </summary>
        public string GetText(ContentType type, Guid id)
        {
            switch (type)
            {
                case ContentType.ADP:
                    {
                        var node = _list.Where(adp => adp.ID == id).ElementAtOrDefault(0);
                        if (null == node)
                        {
                            throw new Exception(string.Format("無法取得 add-point 內容：{0}", id));
                        }
                        var line = _document.GetLineByNumber(node.Offset);
                        var line2 = _document.GetLineByNumber(node.EndOffset);
                        return _document.GetText(line.Offset, (line2.EndOffset - line.Offset));
                    }
                case ContentType.SEC:
                    {
                        var node = _sectionList.Where(sec => sec.ID == id).ElementAtOrDefault(0);
                        if (null == node)
                        {
                            throw new Exception(string.Format("無法取得 Section 內容：{0}", id));
                        }
                        var line = _document.GetLineByNumber(node.Offset);
                        var line2 = _document.GetLineByNumber(node.EndOffset);
                        return _document.GetText(line.Offset, (line2.EndOffset - line.Offset));
                    }
            }

            throw new ArgumentException("EditType");
        }

        public ReadOnlyCollection<SegmentObject> FindOverlappingSegments(int offset)
        {
            var returnNode = new List<SegmentObject>();
            var lineNumber = _document.GetLineByOffset(offset).LineNumber;
            foreach (var addpoint in _list)
            {
                var containsAddpoint = addpoint.Find(lineNumber);
                if (containsAddpoint != null)
                {
                    returnNode.Add(containsAddpoint);
                }
            }

            return returnNode.AsReadOnly();
        }

        /// <summary>
        /// Yields the segment only when every line it touches can be edited; one locked line blocks
        /// the whole deletion.
        /// </summary>
        public IEnumerable<ISegment> GetDeletableSegments(ISegment segment)
        {
            //取出Segment涵蓋的所有Line
            var start = _document.GetLineByOffset(segment.Offset);
            var end = _document.GetLineByOffset(segment.EndOffset);

            bool hasADP = true;
            for (int l = start.LineNumber; l <= end.LineNumber && hasADP; l++)
            {
                var line = _document.GetLineByNumber(l);
                //Line 中有可刪除的內容，即回傳此 Segment 為可刪
                //以 line 的前端當起始偏移點
                var offset = Math.Max(line.Offset, segment.Offset);
                hasADP = CanInsert(offset);
            }

            if (hasADP)
            {
                //全部都已轉換過去，直接傳出
                yield return segment;
            }
        }

        public IEnumerable<ISegment> GetSectionSegments()
        {
            foreach (SectionObject obj in _sectionList.OfType<SectionObject>())
            {
                yield return obj;
            }
        }

        #endregion

        #region 輔助方法

        //region 插入與修改
        private void AddLast(ContentType type, SegmentObject obj)
        {
            switch (type)
            {
                case ContentType.ADP:
                    {
                        if (_list.Count > 0)
                        {
                            SegmentObject last = _list[_list.Count - 1];
                            obj.PreviousNode = last;
                            last.NextNode = obj;
                            obj.Offset = last.EndOffset + 1;
                            obj.EndOffset = (obj.Offset + obj.Length) - 1;
                        }
                        else
                        {
                            obj.Offset = 1;
                            obj.EndOffset = (obj.Offset + obj.Length) - 1;
                        }

                        _list.Add(obj);
                        break;
                    }
                case ContentType.SEC:
                    {
                        if (_sectionList.Count > 0)
                        {
                            SegmentObject last = _sectionList[_sectionList.Count - 1];
                            obj.PreviousNode = last;
                            last.NextNode = obj;
                            obj.Offset = last.EndOffset + 1;
                            obj.EndOffset = (obj.Offset + obj.Length) - 1;
                        }
                        else
                        {
                            obj.Offset = 1;
                            obj.EndOffset = (obj.Offset + obj.Length) - 1;
                        }

                        _sectionList.Add(obj);
                        break;
                    }
            }
        }

        /// <summary>
        /// Puts objToAdd just before objExist and renumbers only these two nodes; later nodes keep
        /// their offsets.
        /// </summary>
        private void Insert(ContentType type, SegmentObject objExist, SegmentObject objToAdd)
        {
            switch (type)
            {
                case ContentType.ADP:
                    {

                        int i = 0;
                        for (; i < _list.Count; i++)
                        {
                            if (_list[i].ID == objExist.ID)
                            {
                                break;
                            }
                        }

                        if (null != objExist.PreviousNode)
                        {
                            SegmentObject before = objExist.PreviousNode;
                            before.NextNode = objToAdd;
                            objToAdd.NextNode = objExist;
                            objToAdd.PreviousNode = before;
                            objExist.PreviousNode = objToAdd;
                            objToAdd.Offset = before.EndOffset + 1;
                            objToAdd.EndOffset = (objToAdd.Offset + objToAdd.Length) - 1;
                            objExist.Offset = objToAdd.EndOffset + 1;
                            objExist.EndOffset = (objExist.Offset + objExist.Length) - 1;
                        }
                        else
                        {
                            objToAdd.NextNode = objExist;
                            objToAdd.PreviousNode = null;
                            objExist.PreviousNode = objToAdd;
                            objToAdd.Offset = 1;
                            objToAdd.EndOffset = (objToAdd.Offset + objToAdd.Length) - 1;
                            objExist.Offset = objToAdd.EndOffset + 1;
                            objExist.EndOffset = (objExist.Offset + objExist.Length) - 1;
                        }

                        // If objExist is not in the list, i equals Count and the new node is
                        // appended.
                        _list.Insert(i, objToAdd);

                        break;
                    }
                case ContentType.SEC:
                    {
                        throw new ArgumentException("Insert Section");
                    }
            }
        }

        //region 取得位置

        public int GetOffset(int index)
        {
            if (index > _list.Count || index <= 0)
            {
                return 1;   //預設偏移量
            }

            var offset = GetOffset(index - 1) + (_list.ElementAtOrDefault(index - 1)).Length;
            return offset;
        }

        public int GetSectionOffset(int index)
        {
            if (index > _sectionList.Count || index <= 0)
            {
                return 1;
            }

            var offset = GetSectionOffset(index - 1) + (_sectionList.ElementAtOrDefault(index - 1)).Length;
            return offset;
        }

        /// <summary>
        /// Index equal to Count passes the guard, but ElementAt then throws.
        /// </summary>
        public int GetEndOffset(int index)
        {
            if (index > _list.Count)
            {
                throw new IndexOutOfRangeException("SegmentManager");
            }

            return GetOffset(index) + _list.ElementAt(index).Length - 1;
        }

        private int GetSectionEndOffset(int index)
        {
            if (index > _sectionList.Count)
            {
                throw new IndexOutOfRangeException("SegmentManager");
            }

            return GetSectionOffset(index) + _sectionList.ElementAt(index).Length - 1;
        }

        public SegmentObject Find(Guid id)
        {
            return Find(ContentType.ADP, id);
        }

        public SegmentObject Find(ContentType type, Guid id)
        {
            if (type == ContentType.ADP)
            {
                foreach (var node in _list)
                {
                    var found = node.Find(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            else
            {
                foreach (var node in _sectionList)
                {
                    var found = node.Find(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        public SegmentObject Find(int lineNumber)
        {
            return Find(ContentType.ADP, lineNumber);
        }

        public SegmentObject Find(ContentType type, int lineNumber)
        {
            SegmentObject returnNode = null;
            switch (type)
            {
                case ContentType.ADP:
                    {
                        //一個一個去看看此行是否有在 Segmentobject 成員節段內，有的話再進到 SegmentObject 細部區段裡面從 Children 裡面找
                        foreach (var node in _list)
                        {
                            returnNode = node.Find(lineNumber);
                            if (returnNode != null)
                            {
                                break;
                            }
                        }

                        break;
                    }
                case ContentType.SEC:
                    {
                        foreach (var node in _sectionList)
                        {
                            returnNode = node.Find(lineNumber);
                            if (returnNode != null)
                            {
                                break;
                            }
                        }
                        break;
                    }
            }

            return returnNode;
        }

        public SegmentObject FindContains(int lineNumber)
        {
            return FindContains(ContentType.ADP, lineNumber);
        }

        /// <summary>
        /// Checks only top-level ranges, unlike Find, which descends into children.
        /// </summary>
        private SegmentObject FindContains(ContentType type, int lineNumber)
        {
            if (type == ContentType.ADP)
            {
                foreach (var node in _list)
                {
                    if (node.Offset <= lineNumber && node.EndOffset >= lineNumber)
                    {
                        return node;
                    }
                }
            }
            else
            {
                foreach (var node in _sectionList)
                {
                    if (node.Offset <= lineNumber && node.EndOffset >= lineNumber)
                    {
                        return node;
                    }
                }
            }

            return null;
        }
        
        #endregion

        public void Clear()
        {          
            _list.Clear();
            _sectionList.Clear();
            _dirtyList.Clear();
        }
    }
}
