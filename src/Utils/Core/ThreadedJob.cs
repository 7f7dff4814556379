namespace Utils.Core
{
    /// <summary>
    /// Work queued on ThreadManager: OnThreadFunction runs on a worker thread, then
    /// OnThreadFinished on the main thread.
    /// </summary>
    public abstract class ThreadedJob
    {
        public string name;

        protected abstract void OnThreadFunction();

        protected abstract void OnThreadFinished();

        internal void Run()
        {
            OnThreadFunction();
        }

        internal void Finish()
        {
            OnThreadFinished();
        }
    }
}
