using System.Collections;
using System.Threading;

namespace Valdezo.Utility
{
    /// <summary>
    /// ValdezoThreadクラス
    ///
    /// Threadクラスをサブフレーム処理用にラップ。
    ///
    /// </summary>
    public class ValdezoThread
    {
        private Thread thread_ = null;

        /// <summary>
        /// The lock object guards isDone, which the worker thread writes and the main thread reads.
        /// </summary>
        private object syncObject_ = new object();
        private bool isDone = false;
        public bool IsDone
        {
            get
            {
                bool result;
                lock (syncObject_)
                {
                    result = isDone;
                }
                return result;
            }
            set
            {
                lock (syncObject_)
                {
                    isDone = value;
                }
            }
        }

        /// <summary>
        /// スレッド開始
        /// </summary>
        public virtual void Start()
        {
            // Start may be called again; it creates a new thread and replaces the old reference,
            // and isDone is reset here.
            IsDone = false;
            thread_ = new Thread(task);
            thread_.Start();
        }

        /// <summary>
        /// スレッド停止
        /// </summary>
        public virtual void Stop()
        {
            // Stop assumes Start has run; thread_ is null before that.
            thread_.Abort();
        }

        protected virtual void Func()
        {
        }

        protected virtual void OnFinished()
        {
        }

        public virtual bool Update()
        {
            // Update reads the flag through the locked IsDone property.
            if (IsDone)
            {
                // OnFinished runs on the thread that calls Update, and again on every Update call
                // once done.
                OnFinished();
                return true;
            }
            return false;
        }

        public IEnumerator Wait()
        {
            // Yields one frame per check, so a coroutine can wait for Func to finish without
            // blocking.
            while (!Update())
            {
                yield return null;
            }
        }

        private void task()
        {
            try
            {
                Func();
            }
            finally
            {
                // Set once Func returns or throws, so Wait always ends.
                IsDone = true;
            }
        }
    }
}
