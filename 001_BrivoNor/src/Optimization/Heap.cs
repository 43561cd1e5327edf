/*
 * Keeps items in a fixed-size array as a binary heap where the item that compares greatest sits at
 * index 0, so RemoveFirst returns it. Each item stores its own slot in HeapIndex, and Swap keeps
 * that in step with the array, so Contains and Update can find an item without searching.
 */
using System;

namespace Optimization
{
    public class Heap<T> where T : IHeapItem<T>
    {
        private T[] itemArray;
        private int itemCount;

        public Heap(int maxHeapSize)
        {
            this.itemArray = new T[maxHeapSize];
        }

        public void Add(T item)
        {
            // HeapIndex is set first because SortUp finds the item and its parent from it; when
            // the array is full the next line throws IndexOutOfRangeException.
            item.HeapIndex = itemCount;
            this.itemArray[itemCount] = item;
            itemCount++;
            SortUp(item);
        }

        public void Update(T item)
        {
            // After a priority change the item moves one way only, so one of these two calls
            // leaves it in place.
            SortUp(item);
            SortDown(item);
        }

        public T RemoveFirst()
        {
            T firstItem = itemArray[0];
            // On an empty heap itemCount becomes -1 and the next read throws. Otherwise the last
            // item fills the root and then sinks to its place.
            itemCount--;
            itemArray[0] = itemArray[itemCount];
            itemArray[0].HeapIndex = 0;
            SortDown(itemArray[0]);
            return firstItem;
        }

        public int Count 
        {
            get { return itemCount; }
        }

        public bool Contains(T item)
        {
            return Equals(itemArray[item.HeapIndex], item);
        }

        void SortUp(T item)
        {
            while (true)
            {
                // Integer division truncates toward zero, so from index 4 the parent is (4-1)/2 =
                // 1. At index 0 the parent is the item itself, and the loop stops there as long as
                // an item does not compare greater than itself.
                int parentIndex = (item.HeapIndex - 1) / 2;
                T parentItem = itemArray[parentIndex];
                if (item.CompareTo(parentItem) > 0)
                {
                    Swap(item, parentItem);
                }
                else
                {
                    break;
                }
            }
        }

        void SortDown(T item)
        {
            while (true)
            {
                int leftChildIndex = item.HeapIndex * 2 + 1;
                int rightChildIndex = item.HeapIndex * 2 + 2;
                int swapIndex = 0;

                if (rightChildIndex < itemCount)
                {
                    // On a tie the right child is picked. Sinking toward the larger child keeps
                    // each parent no smaller than both of its children after the swap.
                    if (itemArray[leftChildIndex].CompareTo(itemArray[rightChildIndex]) > 0)
                    {
                        swapIndex = leftChildIndex;
                    }
                    else
                    {
                        swapIndex = rightChildIndex;
                    }
                }
                else if (leftChildIndex >= itemCount)
                {
                    break;
                }
                else
                {
                    swapIndex = leftChildIndex;
                }

                if (item.CompareTo(itemArray[swapIndex]) < 0)
                {
                    Swap(item, itemArray[swapIndex]);
                }
                else
                {
                    break;
                }
            }
        }

        void Swap(T itemA, T itemB)
        {
            int itemAIndex = itemA.HeapIndex;
            int itemBIndex = itemB.HeapIndex;
            itemArray[itemAIndex] = itemB;
            itemArray[itemBIndex] = itemA;
            itemA.HeapIndex = itemBIndex;
            itemB.HeapIndex = itemAIndex;
        }
    }
}
