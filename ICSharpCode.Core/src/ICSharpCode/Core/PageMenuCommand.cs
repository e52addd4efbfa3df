using System;

namespace ICSharpCode.Core
{
    public class PageMenuCommand:AbstractMenuCommand
    {
        public PageMenuCommand()
        { 
        
        }
        public string EPID_AMID { get; set; }
        /// <summary>
        /// The event is static, so every instance raises it to the same subscribers; the sender
        /// passed is the EPID_AMID string, not the command.
        /// </summary>
        public override void Run()
        {
            if (RunEvent != null)
            {
                RunEvent(EPID_AMID, EventArgs.Empty);
            }
        }


        public static event EventHandler RunEvent;
    }
}
