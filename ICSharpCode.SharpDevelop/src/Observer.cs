namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// Observers both send and receive text messages.
    /// </summary>
    internal interface IMessageObserver
    {
        void SendMessage(string msg);

        void ReceiveMessage(string msg);
    }

    /// <summary>
    /// Subjects keep observers and send messages to those attached.
    /// </summary>
    internal interface IMessageSubject
    {
        void AttachObserver(IMessageObserver observer);

        void DetachObserver(IMessageObserver observer);

        void SendMessage(string msg);
    }
}
