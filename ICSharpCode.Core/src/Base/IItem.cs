/*
 * Declares two read-only strings, Bh and Name, for implementers.
 */
namespace Base
{
    public interface IItem
    {
        string Bh { get;}
        string Name { get;}
    }
}
