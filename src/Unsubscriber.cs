using System;
using System.Collections.Generic;

namespace ScreenCaptureServerManager
{
    /// <summary>
    /// This holds the monitor's own list, not a copy, so removing here stops further notifications.
    /// </summary>
    class Unsubscriber<T> : IDisposable
    {
        List<IObserver<T>> _observers;
        IObserver<T> _observer;

        public Unsubscriber(List<IObserver<T>> observers, IObserver<T> observer)
        {
            _observers = observers;
            _observer = observer;
        }

        /* Called by observer (MainForm) when Dispose is called */
        public void Dispose()
        {
            // A second Dispose finds nothing and does nothing.
            if (_observers.Contains(_observer))
            {
                /* The Unsubscriber removes the observer where
                 * Dispose is called from the list of observers */
                _observers.Remove(_observer);
            }
        }
    }
}
