namespace ICSharpCode.AvalonEdit.Vi
{
    public class CharCommandStatus : ICommandStatus
    {
        char _key;

        public CharCommandStatus(char key)
        {
            _key = key;
        }

        public bool IsAcceptable(char key)
        {
            // Exact, case-sensitive match: 'j' does not accept 'J'.
            return key == _key;
        }

        public override string ToString()
        {
            return _key.ToString();
        }
    }
}
