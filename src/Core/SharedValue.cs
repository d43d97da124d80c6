/*
 * Generic ScriptableObject that holds one value of type T, shared by every object that references
 * the asset, and announces each real change through two events.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class SharedValue<T> : ScriptableObject, ISerializationCallbackReceiver, ISharedValue<T>
    {
        [SerializeField] private bool useInitialValue = true;
        [SerializeField] T value;
        [SerializeField] T initialValue;
        
        public event Action<T> ValueChanged = (changedValue) => { };
        public event Action<T> ValueChangedFrom = (valueChangedFrom) => { };

        public T Value
        {
            get
            {
                return value;
            }
            set
            {
                // Equal values are skipped, so neither event fires; a null current value always
                // counts as a change. ValueChangedFrom runs before the assignment and gets the old
                // value, and ValueChanged runs after it with the new one.
                if (this.value != null && this.value.Equals(value)) return;
                ValueChangedFrom(this.value);
                this.value = value;
                ValueChanged(value);
            }
        }
        
        public static implicit operator T(SharedValue<T> sharedValue)
        {
            return sharedValue.value;
        }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            // Every deserialization resets the value to initialValue, so values set at runtime do
            // not carry over.
            if (useInitialValue) value = initialValue;
        }
    }
}
