namespace ICSharpCode.AvalonEdit.Document
{
    public static class TextByteCount
    {
        //index is character position
        private static int[] _byteCountList;
        //index is character position
        private static int[] _totalCountList;
        public static int Length = 0;

        public static void SetByteCount(string text)
        {
            int length = text.Length;
            Length = length;
            _byteCountList = new int[length];
            _totalCountList = new int[length];
            for (int i = 0; i < length; i++)
            {
                // Codes up to 0xFF count one byte, anything higher two.
                _totalCountList[i] = _byteCountList[i] = text[i] > 0xff ? 2 : 1;
            }
            for (int i = 1; i < length; i++)
            {
                // Turns per-character sizes into running totals, so each entry holds the bytes
                // from position 0 through i. For "aé中" sizes 1,1,2 become 1,2,4.
                _totalCountList[i] += _totalCountList[i - 1];
            }
        }

        public static int GetRegionByteCount(int star, int end)
        {
            int count = 0;
            // Empty text, or no text set yet, counts as zero.
            if (Length <= 0) return 0;
            if (end < 0) end = 0;
            if (star < 0) star = 0;
            if (end >= Length) end = Length - 1;
            if (star >= Length) star = Length - 1;
            if (end < star)
            {
                return 0;
            }
            // Clamped inclusive range: bytes from star through end are total[end] minus
            // total[star-1]. With totals 1,2,4, range 1..2 gives 4-1=3.
            count = _totalCountList[end];
            if (star > 0)
            {
                count -= _totalCountList[star - 1];
            }
            return count;
        }

        public static int GetByteCount(int index)
        {
            if (Length <= 0) return 0;
            if (index >= Length) index = Length - 1;
            if (index < 0) index = 0;
            return _byteCountList[index];
        }
    }
}
