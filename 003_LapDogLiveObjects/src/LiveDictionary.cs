namespace LapDog.LiveObjects
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Members are hidden with new, not overridden, so changes made through a Dictionary or
    /// IDictionary reference signal no update.
    /// </summary>
    public class LiveDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ILiveObject
    {
        private UpdateDelegate SignalUpdateInternal;


        /// <summary>
        /// Constructor
        /// </summary>
        public LiveDictionary()
            : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dictionary"></param>
        public LiveDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="comparer"></param>
        public LiveDictionary(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="capacity"></param>
        public LiveDictionary(int capacity)
            : base(capacity)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="comparer"></param>
        public LiveDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
            : base(dictionary, comparer)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="capacity"></param>
        /// <param name="comparer"></param>
        public LiveDictionary(int capacity, IEqualityComparer<TKey> comparer)
            : base(capacity, comparer)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected LiveDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Does nothing while no listener is subscribed. Listeners receive this dictionary and a
        /// text naming the operation.
        /// </summary>
        private void EvokeUpdate(object in_object, string in_message)
        {
            if(SignalUpdateInternal != null)
            {
                SignalUpdateInternal(in_object, in_message);
            }
        }

        /// <summary>
        /// Get or set the value for a key
        /// </summary>
        /// <param name="key">key</param>
        public new TValue this[TKey key]
        {
            get
            {
                return base[key];
            }
            set
            {
                // A null key throws here, before any update is signalled.
                base[key] = value;
                EvokeUpdate(this, "[]");
            }
        }

        /// <summary>
        /// Add a key/value pair
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public new void Add(TKey key, TValue value)
        {
            

            // A duplicate key throws here, so no "Add" update is signalled.
            base.Add(key, value);

            EvokeUpdate(this, "Add");

        }

        /// <summary>
        /// Clear all key/value pairs
        /// </summary>
        public new void Clear()            
        {
            

            base.Clear();

            // Signalled even when the dictionary was already empty.
            EvokeUpdate(this, "Clear");

        }

        /// <summary>
        /// Remove a specific key/value pair 
        /// </summary>
        /// <param name="key"></param>
        public new bool Remove(TKey key)
        {
            bool value = base.Remove(key);            

            // Signalled whether or not the key was present; the returned result tells which.
            EvokeUpdate(this, "Remove");

            return value;

        }

        public TValue GetAtIndex(int index)
        {
            Dictionary<TKey, TValue>.Enumerator enumerator = GetEnumerator();

            // Takes index + 1 steps from the start on every call: index 2 moves three times and
            // returns the third value in enumeration order.
            for (int iii = 0; iii <= index; iii++)
            {
                enumerator.MoveNext();
            }

            return enumerator.Current.Value;


        }

        public event UpdateDelegate SignalUpdate
        {
            // Synchronized accessors lock on this instance, so concurrent subscribes and
            // unsubscribes do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                SignalUpdateInternal += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                SignalUpdateInternal -= value;
            }
        }


    }
}
