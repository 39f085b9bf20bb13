using System;

namespace LapDog.LiveObjects
{
    /// <summary>
    /// Live object holds a generic state (T) that can
    /// be manipulated by the underlying object.
    /// </summary>
    /// <typeparam name="T">type of object held as the live state</typeparam>
    public class Live<T> : ILiveObject
    {
        public T State
        {
            get { return state; }
            set
            {
                // Always raises SignalUpdate with an empty message, even when the new value equals
                // the old one.
                state = value;
                if (SignalUpdate != null)
                {
                    SignalUpdate(this, "");
                }
            }
        }

        #region ILiveObject Members
        public event UpdateDelegate SignalUpdate;
        #endregion

        private T state;

        #region Live<T> Constructors

        /// <summary>
        /// Blank object constructor.
        /// </summary>
        public Live()
        {
            state = default(T);
        }

        /// <summary>
        /// Live object with an initial state.
        /// </summary>
        public Live(T init)
        {
            state = init;
        }

        /// <summary>
        /// Initialize default state.
        /// </summary>
        public void InitState(T value)
        {
            // Sets the state without raising SignalUpdate, for initial values no listener should
            // see.
            state = value;
        }
        #endregion

        #region Live<T> overrides and casting     

        /// <summary>
        /// Allows implicit cast from Live&lt;T&gt; to T state
        /// by returning the state of the Live state object.
        /// </summary>
        /// <param name="obj">Live object instance.</param>
        /// <returns>State of the Live state object.</returns>
        public static implicit operator T(Live<T> obj)
        {
            // A null Live<T> throws instead of yielding default(T).
            if (obj == null) throw new Exception("Attempted to implicitly cast null object.");
            return obj.State;
        }

        /// <summary>
        /// Allows implicit cast from T state to Live&lt;T&gt; state
        /// by creating a new instance of Live&lt;T&gt;.
        /// </summary>
        public static implicit operator Live<T>(T value)
        {
            // Assigning a plain T to a Live<T> variable creates a new instance. Listeners of the
            // previous instance are not carried over, so set State to notify them.
            return new Live<T>(value);
        }

        #endregion // Live<T> overrides and casting
    }

    public class LiveBoolean : Live<Boolean>
    {
        public LiveBoolean(Boolean init)
            : base(init)
        { }
    }
}
