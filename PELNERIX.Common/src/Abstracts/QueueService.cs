using PELNERIX.Common.Helpers;
using PELNERIX.Common.Constants;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using System;
using System.Collections;
using System.Threading;

namespace PELNERIX.Common.Abstracts
{
    /// <summary>
    /// Provides a simple pending queue implementation that will process queued items with a worker thread.
    /// Use this class by inheriting from it, supplying the HandleObjectProcess method.
    /// </summary>
    public abstract class QueueService
    {
        private int _activeThreads;
        private int _maxThreads;
        private Thread _workerThread;
        private Queue _pendingQueue;
        private bool _isRunning;

        /// <summary>
        /// Abstract method called by a worker thread after dequeuing an object so that the object can be processed.
        /// The inheriting class must be thread safe for this method.
        /// </summary>
        public abstract void HandleObjectProcess(object targetObject);

        /// <summary>
        /// Subscribers receive "Pending Queue: n" while work runs and an empty string once
        /// everything finishes.
        /// </summary>
        [EventPublication("topic://PELNERIX/QueueServiceStatusAlert")]
        public event EventHandler<DataEventArgs<string>> StatusAlert;

        #region Constructors
        /// <summary>
        /// Constructs a QueueService object with a specified number of threads.
        /// </summary>
        /// <param name="maxThreads">Setting maxThreads to 1 ensures all processing occurs on one thread.</param>
        public QueueService(int maxThreads)
        {
            this._pendingQueue = new Queue();
            this._activeThreads = 0;
            this._isRunning = false;
            this._maxThreads = maxThreads;
        }

        #endregion

        /// <summary>
        /// Adds an object to a pending queue. If a worker thread is not already running, a new one is started.
        /// </summary>
        /// <param name="input">Object to process. Ignores if Null or duplicate.</param>
        public void Enqueue(object input)
        {
            if (_pendingQueue == null)
            {
                _pendingQueue = new Queue();
            }
            if (input != null)
            {
                lock (_pendingQueue)
                {
                    // Duplicates are found with Equals, so the item type decides what counts as
                    // the same entry; the scan is linear.
                    foreach (object queueObject in _pendingQueue)
                    {
                        if (queueObject.Equals(input))
                        {
                            return;
                        }
                    }
                    _pendingQueue.Enqueue(input);
                    StartWorkerThread();
                }
            }
        }
        private void StartWorkerThread()
        {
            if (_workerThread == null || !_workerThread.IsAlive)
            {
                _workerThread = new Thread(new ThreadStart(Run));
                _isRunning = true;
                _workerThread.Start();
            }
        }
        /// <summary>
        /// Stops processing after all active threads complete.
        /// </summary>
        public void Stop()
        {
            _isRunning = false;
        }
        private void Run()
        {
            while (_pendingQueue.Count > 0 && _isRunning)
            {
                while (_activeThreads >= _maxThreads && _isRunning)
                {
                    Thread.Sleep(100);
                }

                if (_isRunning)
                {
                    object obj;
                    lock (_pendingQueue) obj = _pendingQueue.Dequeue();
                    if (obj != null)
                    {
                        Thread thread = new Thread(this.ProcessObject);
                        Interlocked.Increment(ref _activeThreads);
                        thread.Start(obj);
                    }
                    if (StatusAlert != null)
                    {
                        StatusAlert(this, new DataEventArgs<string>("Pending Queue: " + (_pendingQueue.Count + _activeThreads).ToString()));
                    }
                }
            }
            
            // The worker exits when the queue is empty; the next Enqueue starts a fresh one. An
            // item enqueued while it was ending (Enqueue saw it alive) gets a fresh one here.
            lock (_pendingQueue)
            {
                bool more = _isRunning && _pendingQueue.Count > 0;
                _isRunning = false;
                _workerThread = null;
                if (more)
                    StartWorkerThread();
            }
        }
        private void ProcessObject(object targetObject)
        {
            try
            {
                if (targetObject != null)
                {
                    HandleObjectProcess(targetObject);
                }
            }
            catch (Exception e)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'QueueService.ProcessObject' has failed.", e), Enums.ErrorLevel.Fatal);
            }
            // Runs even when processing fails, since the exception is caught above.
            Interlocked.Decrement(ref _activeThreads);
            try
            {
                if (_pendingQueue.Count == 0 && _activeThreads <= 0 && StatusAlert != null)
                {
                    StatusAlert(this, new DataEventArgs<string>(string.Empty));
                }
            }
            catch (Exception)
            {
                //the Shell would have closed
            }
        }
    }
}
