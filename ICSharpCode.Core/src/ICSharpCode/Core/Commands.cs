using System.Collections;

namespace ICSharpCode.Core
{
    public interface ICommand
    {
        object Owner { get; set; }

        void Run();
    }

    public interface IMenuCommand : ICommand
    {
        bool IsEnabled { get; }
    }

    /// <summary>
    /// Command of a toolbar text box; its Owner is the text box.
    /// </summary>
    public interface ITextBoxCommand : ICommand
    {
    }

    /// <summary>
    /// Marks an object that builds the items of a sub menu.
    /// </summary>
    public interface ISubmenuBuilder
    {
    }

    public interface IStatusUpdate
    {
        void UpdateStatus();

        void UpdateText();
    }

    /// <summary>
    /// Builds the item of a codon; registered under the codon element name.
    /// </summary>
    public interface IDoozer
    {
        /// <summary>
        /// False lets the tree leave out codons whose condition says Exclude before building.
        /// </summary>
        bool HandleConditions { get; }

        object BuildItem(object caller, Codon codon, ArrayList subItems);
    }

    public abstract class AbstractCommand : ICommand
    {
        object owner = null;

        public virtual object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public abstract void Run();
    }

    public abstract class AbstractMenuCommand : AbstractCommand, IMenuCommand
    {
        bool isEnabled = true;

        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    /// <summary>
    /// &lt;Class id=".." class=".."/&gt;: creates the object of the named class.
    /// </summary>
    public class ClassDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return false; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return codon.AddIn.CreateObject(codon.Properties["class"]);
        }
    }
}
