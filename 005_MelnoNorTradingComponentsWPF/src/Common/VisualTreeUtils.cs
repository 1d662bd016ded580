/*
 * Finds the first descendant of a given type by depth-first search of the visual tree, checking
 * each child before descending into it, and returns null if none matches.
 */
using System.Windows;
using System.Windows.Media;

namespace MelnoNor.Trading.Components.WPF.Common
{
    public class VisualTreeUtils
    {
        public static ChildItem FindVisualChild<ChildItem>(DependencyObject obj)
           where ChildItem : DependencyObject
        {
            // Children are visited in index order, so an earlier child's subtree wins over a later
            // direct child of the wanted type.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ChildItem)
                    return (ChildItem)child;
                ChildItem childOfChild = FindVisualChild<ChildItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }
    }
}
