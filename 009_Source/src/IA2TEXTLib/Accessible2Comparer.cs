/*
 * Sorts accessible objects into tree order by turning each one into its chain of IndexInParent
 * values, starting just below the root whose UniqueID is given and ending at the object itself.
 * Compare fetches both chains through GetPath, which can reuse chains stored per UniqueID, and
 * then compares them entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IA2Text;

internal partial class Accessible2Comparer : Comparer<ManagedIAccessible2.Accessible2>
{
    /// <summary>
    /// Holds chains keyed by UniqueID; it exists only when caching is enabled.
    /// </summary>
    private readonly Dictionary<int, int[]> _pathCache;

    public int RootUniqueID { get; }

    public bool EnableCaching { get; }

    public Accessible2Comparer(int rootUniqueID, bool enableCaching)
    {
        RootUniqueID = rootUniqueID;
        EnableCaching = enableCaching;
        if (enableCaching)
        {
            _pathCache = new Dictionary<int, int[]>();
        }
    }

    public override int Compare(ManagedIAccessible2.Accessible2 x, ManagedIAccessible2.Accessible2 y)
    {
        if (x.UniqueID == y.UniqueID)
            return 0;

        var xChildren = GetPath(x);
        var yChildren = GetPath(y);

        var index = 0;
        var result = 0;
        // A missing entry counts as -1, so an ancestor sorts before its descendants: [0,2] against
        // [0,2,1] yields -1 at index 2.
        for (var max = Math.Max(xChildren.Length, yChildren.Length); index < max && result == 0; index++)
        {
            var left = index < xChildren.Length ? xChildren[index] : -1;
            var right = index < yChildren.Length ? yChildren[index] : -1;
            result = left.CompareTo(right);
        }
        return result;
    }

    private int[] GetPath(ManagedIAccessible2.Accessible2 acc)
    {
        if (EnableCaching)
        {
            var uniqueID = acc.UniqueID;
            if (!_pathCache.TryGetValue(uniqueID, out var children))
            {
                children = GetPathCore(acc);
                _pathCache[uniqueID] = children;
            }
            return children;
        }
        return GetPathCore(acc);
    }

    private int[] GetPathCore(ManagedIAccessible2.Accessible2 acc)
    {
        // A stack pops in reverse push order, so ToArray returns the chain from the topmost
        // ancestor down to acc.
        var children = new Stack<int>();
        children.Push(acc.IndexInParent);
        var parent = acc.Parent;
        while (parent is not null)
        {
            // Each fetched parent is disposed once its index and its own parent have been read.
            using (var temp = parent)
            {
                // The root's own index is left out; if the root is never met, the walk continues
                // until Parent is null.
                if (temp.UniqueID == RootUniqueID)
                    break;
                children.Push(temp.IndexInParent);
                parent = temp.Parent;
            }
        }
        return children.ToArray();
    }
}
