/*
 * Holds only the most recent pushes, up to a fixed capacity, in a circular array, overwriting the
 * oldest entry once it is full. It raises OnIsEmptyChanged whenever the stack turns empty or
 * non-empty. startIndex and endIndex grow as plain counters and are mapped into the array modulo
 * capacity, so Count is their difference.
 */
using System;

namespace CALSARIO.Library.Collections
{
    /// <summary>
    ///     Warning: stack is not suitable to a magnitude amount of datas
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class LimitedStack<T>
    {

        public event EventHandler<LimitedStackIsEmptyChangedEventArgs> OnIsEmptyChanged;

        public LimitedStack(int capacity = 10)
        {
            Elements = new T[capacity];
            this.capacity = capacity;
            Reset();

            ControlIsEmptyChanged();
        }

        public void Reset()
        {
            startIndex = 0;
            endIndex = 0;
            ControlIsEmptyChanged();
        }

        public int Count {
            get { return endIndex - startIndex; }
        }

        private T[] Elements { get; set; }

        public bool IsEmpty()
        {
            return startIndex == endIndex;
        }

        private int capacity;
        private int startIndex;
        private int endIndex;

        /// <summary>
        /// Cached empty state that starts false; the constructor's Reset flips it to true before
        /// any handler can subscribe.
        /// </summary>
        private bool isEmpty;


        private void ControlIsEmptyChanged()
        {
            if (isEmpty != IsEmpty())
            {
                isEmpty = !isEmpty;
                if (OnIsEmptyChanged != null)
                    OnIsEmptyChanged(this, new LimitedStackIsEmptyChangedEventArgs(isEmpty));
            }
        }

        public void Push(T element)
        {
            Elements[endIndex%capacity] = element;
            endIndex++;
            // With capacity 3, the fourth push lands in slot 0 and Count becomes 4, so startIndex
            // moves to 1 and the first element is gone.
            if (Count > capacity)
            {
                startIndex++;
            }
            ControlIsEmptyChanged();
        }

        public T Pop()
        {
            if (IsEmpty())
            {
                throw new Exception("No more elements in the stack");
            }

            var result = Elements[(--endIndex)%capacity];
            ControlIsEmptyChanged();
            return result;
        }
    }
}
