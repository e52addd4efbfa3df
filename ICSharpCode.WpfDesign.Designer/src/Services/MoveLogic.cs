namespace ICSharpCode.WpfDesign.Designer.Services
{
    /// <summary>
    /// Moving the clicked design item with the mouse. Kinds of items that do more when a move
    /// ends override Stop.
    /// </summary>
    internal class MoveLogic
    {
        public MoveLogic(IDesignItem clickedOn)
        {
            ClickedOn = clickedOn;
        }

        protected IDesignItem ClickedOn { get; private set; }

        /// <summary>
        /// Ends the move; a plain item stays where it was dropped.
        /// </summary>
        public virtual void Stop()
        {
        }
    }
}
