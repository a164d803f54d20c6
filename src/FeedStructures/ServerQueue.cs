/*
 * Blocking queue shared between threads: EnQueue adds an item and wakes one waiting consumer, and
 * DeQueue blocks until an item is present. Every other method takes the same lock object except
 * GetSize.
 */
using System;
using System.Collections.Generic;

namespace FeedStructures
{
    public class ServerQueue<T>
    {
        private Queue<T> queue;
        private object lockObj;
        public ServerQueue()
        {
            queue = new Queue<T>();
            lockObj = new object();
        }
        public void EnQueue(T data)
        {
            lock (lockObj)
            {
                queue.Enqueue(data);
                try
                {
                    System.Threading.Monitor.Pulse(lockObj);
                }
                catch(Exception exception)
                {
                    FeedStructuresLogger.Instance.LogException(string.Format("Exception in ServerQueue.EnQueue() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                }
            }
        }

        public void DeQueue(out T item)
        {
            lock (lockObj)
            {
                try
                {
                    // The count is rechecked after each wake-up because another consumer may have
                    // taken the item first; Wait releases the lock while blocked.
                    while (queue.Count == 0)
                        System.Threading.Monitor.Wait(lockObj);
                    item = queue.Dequeue();
                }
                catch(Exception exception)
                {
                    // On any exception, such as an interrupted wait, the failure is logged and the
                    // caller receives default(T) instead of an exception.
                    FeedStructuresLogger.Instance.LogException(string.Format("Exception in ServerQueue.DeQueue() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                    item = default(T);
                }
            }
        }

        public int GetSize()
        {
            return queue.Count;
        }

        public void Clear()
        {
            lock (lockObj)
            {
                queue.Clear();
            }
        }

        public bool IsExists(T data)
        {
            lock (lockObj)
            {
                return queue.Contains(data);
            }
        }
    }
}
