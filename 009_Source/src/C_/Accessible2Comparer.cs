/*
 * Orders Accessible2 objects by position in the tree under a fixed root, by comparing their chains
 * of IndexInParent values from the root downward. Compare builds one path per object with GetPath
 * and compares the entries pairwise, so an ancestor sorts before its descendants and siblings sort
 * by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ManagedIAccessible2;

namespace IA2Text
{
    internal class Accessible2Comparer : Comparer<Accessible2>
    {
        private readonly Accessible2 _root;

        public Accessible2Comparer(Accessible2 root)
        {
            _root = root ?? throw new ArgumentNullException(nameof(root));
        }

        public override int Compare(Accessible2 x, Accessible2 y)
        {
            // if the accessible objects are equal return 0
            if (x.UniqueID == y.UniqueID)
            {
                return 0;
            }

            // otherwise compare paths from the root

            var pathx = GetPath(x);
            var pathy = GetPath(y);

            int next = 0;
            for (int i = 0, count = Math.Max(pathx.Length, pathy.Length); i < count && next == 0; i++)
            {
                // A missing entry counts as -1, so a shorter path sorts first: for paths [2] and
                // [2,0], index 1 gives -1 against 0, a negative result.
                int ix = i < pathx.Length ? pathx[i] : -1;
                int iy = i < pathy.Length ? pathy[i] : -1;
                next = ix.CompareTo(iy);
            }

            return next;
        }

        private int[] GetPath(Accessible2 acc)
        {
            // Indices are pushed from the object upward, so ToArray yields them root-first. The
            // root's own index is never pushed, and if the root is never met the walk goes on to
            // the top.
            Stack<int> path = new();

            path.Push(acc.IndexInParent);

            var parent = acc.Parent;
            while (parent is not null)
            {
                using (var p = parent)
                {
                    if (p.UniqueID == _root.UniqueID)
                    {
                        break;
                    }
                    path.Push(p.IndexInParent);
                    parent = p.Parent;
                }
            }

            return path.ToArray();
        }
    }
}
