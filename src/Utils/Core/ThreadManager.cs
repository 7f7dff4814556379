/*
 * Runs queued jobs on background threads and finishes them on the main thread. Add puts a job on a
 * locked queue and wakes one waiting worker. Each worker takes jobs in queue order, runs them, and
 * passes those that did not throw to a concurrent queue, which Update drains by calling Finish.
 * Start creates the workers once, so Initialize must come before it to change their number.
 * OnDestroy sets the stop flag and wakes every worker so they return.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Utils.Core
{
    /// <summary>
    /// Runs queued jobs on worker threads and hands finished ones back in Update. Jobs added after
    /// Start run too.
    /// </summary>
    public class ThreadManager : SingletonObject<ThreadManager>
    {
        public enum ThreadCount
        {
            AutomaticHighLoad
        }

        private readonly object _lock = new object();
        private readonly Queue<ThreadedJob> _pending = new Queue<ThreadedJob>();
        private readonly ConcurrentQueue<ThreadedJob> _finished = new ConcurrentQueue<ThreadedJob>();
        private int _threadCount = 1;
        private bool _started;
        private bool _stopped;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void Initialize(ThreadCount count)
        {
            // The argument is not read: the worker count becomes the processor count, for example
            // 8 workers on an 8-core machine.
            _threadCount = Environment.ProcessorCount;
        }

        public void Add(ThreadedJob job)
        {
            lock (_lock)
            {
                // Enqueuing and pulsing under the lock the workers check means a worker cannot
                // miss the signal between seeing an empty queue and waiting.
                _pending.Enqueue(job);
                Monitor.Pulse(_lock);
            }
        }

        /// <summary>
        /// Starts the workers once; also called by the engine as the Start message.
        /// </summary>
        public void Start()
        {
            lock (_lock)
            {
                if (_started)
                {
                    return;
                }
                _started = true;
            }

            for (int i = 0; i < _threadCount; i++)
            {
                Thread thread = new Thread(Work);
                thread.IsBackground = true;
                thread.Name = "ThreadManager " + i;
                thread.Start();
            }
        }

        private void Work()
        {
            while (true)
            {
                ThreadedJob job;
                lock (_lock)
                {
                    while (_pending.Count == 0 && !_stopped)
                    {
                        Monitor.Wait(_lock);
                    }
                    // This is checked before dequeuing, so once stopped a worker returns even if
                    // jobs are still pending.
                    if (_stopped)
                    {
                        return;
                    }
                    job = _pending.Dequeue();
                }

                // An exception must not end the process, as it would not in the engine.
                try
                {
                    job.Run();
                    // A job that throws is only logged and never reaches Update, so its Finish
                    // never runs.
                    _finished.Enqueue(job);
                }
                catch (Exception e)
                {
                    Debug.LogError("ThreadedJob " + job.name + " failed: " + e);
                }
            }
        }

        private void Update()
        {
            ThreadedJob job;
            while (_finished.TryDequeue(out job))
            {
                job.Finish();
            }
        }

        private void OnDestroy()
        {
            lock (_lock)
            {
                _stopped = true;
                Monitor.PulseAll(_lock);
            }
        }
    }
}
