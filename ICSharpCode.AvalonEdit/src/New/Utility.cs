using System.Windows;
using System.Windows.Media;
namespace ICSharpCode.AvalonEdit.New
{
    public class Utility
    {
        /// <summary>
        /// Depth-first search that returns the first descendant of type T, checking each child
        /// before its subtree. Returns null when there is none.
        /// </summary>
        public static T FindVisualChild<T>(Visual visual) where T : Visual
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                var visualChild = (Visual)VisualTreeHelper.GetChild(visual, i);
                if (visualChild == null) continue;
                var findG = visualChild as T;
                if (findG != null) { return findG; }
                var childOfchild = FindVisualChild<T>(visualChild);
                if (childOfchild != null) { return childOfchild; }
            }
            return default(T);
        }
    }
}
