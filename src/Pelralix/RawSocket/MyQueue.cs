using System;
using System.Collections.Generic;

namespace Pelralix.RawSocket
{
    public  class MyQueue<T>
    {
        private System.Collections.Generic.Queue<T> DataQ;

        public MyQueue()
        {
            this.DataQ = new System.Collections.Generic.Queue<T>();
        }

        public event OnExceptionHandler OnException;
        public delegate void OnExceptionHandler(string message);

        public T ThreadAbortString;

        public void EnQueueThreadAbortString()
        {
            this.EnQueue(this.ThreadAbortString);
        }

        
        public string Threadreturn
        {
            get { return this.ThreadObj.ThreadState.ToString(); }
        }
        
        private System.Threading.Thread ThrdObj;
        
        public System.Threading.Thread ThreadObj
        {
            get { return this.ThrdObj; }
        }
        
        public void EnQueue(T data)
        {
            lock (this.DataQ)
                {
                    this.DataQ.Enqueue(data);

                    try
                    {
                        System.Threading.Monitor.Pulse(this.DataQ);
                    }
                    catch (Exception exp)
                    {
                        if (this.OnException != null)
                            this.OnException(exp.GetType().ToString() + "    " + exp.Message);
                    }
                }
        }

        public T DeQueue()
        {
            lock (this.DataQ)
            {
                if (this.WaitUntilDataQHasData())
                {
                    try
                    {
                        T Temp = this.DataQ.Dequeue();

                         if (this.ThrdObj == null)
                            this.ThrdObj = System.Threading.Thread.CurrentThread;
                        return Temp;
                    }
                    catch (InvalidOperationException op)
                    {
                        return default(T);
                    }
                    catch (Exception exp)
                    {
                        return default(T);
                    }
                }
                return default(T);
            }
        }

        private bool WaitUntilDataQHasData()
        {
            while (this.DataQ.Count == 0)
            {
                System.Threading.Monitor.Enter(this.DataQ);
                try
                {
                    bool lockTaken = System.Threading.Monitor.Wait(this.DataQ);
                }
                catch (System.Threading.ThreadAbortException et)
                {
                    if (this.OnException != null)
                        this.OnException("3297503465");
                }
                catch (Exception exp)
                {
                    if (this.OnException != null)
                        this.OnException(exp.GetType().ToString() + "    " + exp.Message);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.DataQ);
                }
            }
            return true;
        }

        public int GetSize()
        {
            return this.DataQ.Count;
        }


        public void Clear()
        {
            lock (this.DataQ)
                this.DataQ.Clear();
        }

        public int DataQCount
        {
            get { return this.DataQ.Count; }
        }
    }
}
