// Part of a plain stand-in for DevExpress WPF 18.1: walking the visual tree (LayoutHelper.FindElement, VisualTreeEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        public static FrameworkElement FindElement(FrameworkElement treeRoot, Predicate<FrameworkElement> predicate)
        {
            var enumerator = new VisualTreeEnumerator(treeRoot);
            while (enumerator.MoveNext())
                if (enumerator.Current is FrameworkElement element && predicate(element)) return element;
            return null;
        }
    }

    public class VisualTreeEnumerator : IEnumerator<DependencyObject>
    {
        readonly DependencyObject root;
        readonly Stack<DependencyObject> stack = new Stack<DependencyObject>();
        public VisualTreeEnumerator(DependencyObject root) { this.root = root; Reset(); }
        public DependencyObject Current { get; private set; }
        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            if (stack.Count == 0) { Current = null; return false; }
            Current = stack.Pop();
            if (Current is Visual || Current is System.Windows.Media.Media3D.Visual3D)
                for (int i = VisualTreeHelper.GetChildrenCount(Current) - 1; i >= 0; i--) stack.Push(VisualTreeHelper.GetChild(Current, i));
            return true;
        }

        public void Reset() { stack.Clear(); Current = null; if (root != null) stack.Push(root); }
        public void Dispose() { }
    }
}
