/*
 * Comparable item that stores its own index within a heap.
 */
using System;

namespace Optimization
{
    public interface IHeapItem<T> : IComparable<T>
    {
        int HeapIndex
        {
            get;
            set;
        }
    }
}
