using System;
using System.Collections.Generic;
using System.Threading;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Named producer/consumer queue: Dequeue blocks until an item arrives or the queue is disposed.
    /// Every named queue is listed in CQue so the queue monitor can show its backlog.
    /// </summary>
    public class CQueue<T> : IDisposable
    {
        public static List<CQueue<T>> CQue = new List<CQueue<T>>();
        public Queue<T> DataList = new Queue<T>();
        public T ThreadAbortString;
        public string Description = string.Empty;
        private bool disposed;

        public CQueue() : this(typeof(T).Name) { }

        public CQueue(string name)
        {
            QName = name;
            lock (CQue) CQue.Add(this);
        }

        public static CQueue<T> Create(string name) { return new CQueue<T>(name); }

        public string QName { get; private set; }
        public string Name { get { return QName; } }
        public int Count { get { lock (DataList) return DataList.Count; } }

        public void Enqueue(T data)
        {
            lock (DataList)
            {
                DataList.Enqueue(data);
                Monitor.Pulse(DataList);
            }
        }

        public void EnQueue(T data) { Enqueue(data); }

        public T Dequeue()
        {
            lock (DataList)
            {
                while (DataList.Count == 0 && !disposed) Monitor.Wait(DataList);
                return DataList.Count > 0 ? DataList.Dequeue() : default(T);
            }
        }

        public T DeQueue() { return Dequeue(); }
        public T Deq() { return Dequeue(); }

        public T Peek()
        {
            lock (DataList) return DataList.Count > 0 ? DataList.Peek() : default(T);
        }

        public void Clear()
        {
            lock (DataList) DataList.Clear();
        }

        public void Unsubscribe(object subscriber) { Dispose(); }

        public void Dispose()
        {
            lock (DataList)
            {
                disposed = true;
                DataList.Clear();
                Monitor.PulseAll(DataList);
            }
            lock (CQue) CQue.Remove(this);
        }
    }

    /// <summary>
    /// The queue under the name the strategy, Amibroker and market-watch code use.
    /// </summary>
    public class CQueuee<T> : CQueue<T>
    {
    }

    public static class CQueuee
    {
        /// <summary>
        /// Takes the next list from a queue of lists, waiting as Dequeue waits.
        /// </summary>
        public static List<T> Pull<T>(CQueue<List<T>> queue) { return queue.Dequeue(); }
    }
}
