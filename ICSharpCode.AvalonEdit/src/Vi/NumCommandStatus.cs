namespace ICSharpCode.AvalonEdit.Vi
{
    public class NumCommandStatus : ICommandStatus
    {
        public bool IsAcceptable(char key)
        {
            // char.IsNumber also accepts non-ASCII numeric characters, not only '0' to '9'.
            return char.IsNumber(key);
        }
    }
}
