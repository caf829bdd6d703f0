/*
 * Runs a delegate on a new background thread that the constructor starts at once, in three forms:
 * no argument, one argument, and one argument with a result. When the work ends, a volatile done
 * flag is set and the optional callback runs on that same worker thread, not on Unity's main
 * thread. A coroutine can yield on WaitForComplete, which checks the flag once per frame.
 */
using System.Collections;
using System.Threading;
using System;

namespace PRIBEVAN
{
    public class ActionThread
    {
        public ActionThread(Action action, Action<bool> callback)
        {
            RunnerThread = new Thread(() =>
            {
                // A null action still counts as done, so the callback fires anyway.
                if(action != null) action();
                _isDone = true;
                // The callback always receives true, because the flag is set just before it.
                if(callback != null) callback(_isDone);
                return;
            });

            RunnerThread.Start();
        }

        public bool IsDone
        {
            get { return _isDone; }
        }

        public Thread RunnerThread
        {
            get { return _thread; }
            private set { _thread = value; }
        }

        public IEnumerator WaitForComplete()
        {
            while(!_isDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// volatile makes the worker's write visible to the main thread polling IsDone or
        /// WaitForComplete.
        /// </summary>
        private volatile bool _isDone;
        private Thread _thread;
    }

    public class ActionThread<T>
    {
        public ActionThread(Action<T> anExpensiveMethod, T methodParam, Action<bool> callback)
        {
            RunnerThread = new Thread(() =>
            {
                if(anExpensiveMethod != null) anExpensiveMethod(methodParam);
                _isDone = true;
                if(callback != null) callback(_isDone);
                return;
            });

            RunnerThread.Start();
        }

        public bool IsDone
        {
            get { return _isDone; }
        }

        public Thread RunnerThread
        {
            get { return _thread; }
            private set { _thread = value; }
        }

        public IEnumerator WaitForComplete()
        {
            while(!_isDone)
            {
                yield return null;
            }
        }

        private volatile bool _isDone;
        private Thread _thread;
    }

    public class ActionThread<Input, Output>
    {
        public ActionThread(Func<Input, Output> anExpensiveMethod, Input methodParam, Action<bool, Output> callback)
        {
            RunnerThread = new Thread(() =>
            {
                if(anExpensiveMethod == null) return;
                var res = anExpensiveMethod(methodParam);
                _isDone = true;
                // The result goes to the callback together with the flag; it is not stored on the
                // object.
                if(callback != null) callback(_isDone, res);
                return;
            });

            RunnerThread.Start();
        }

        public bool IsDone
        {
            get { return _isDone; }
        }

        public Thread RunnerThread
        {
            get { return _thread; }
            private set { _thread = value; }
        }

        public IEnumerator WaitForComplete()
        {
            while(!_isDone)
            {
                yield return null;
            }
        }

        private volatile bool _isDone;
        private Thread _thread;
    }
}
