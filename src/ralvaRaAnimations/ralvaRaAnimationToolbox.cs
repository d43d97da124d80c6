/*
 * Defines the serialized form of recorded automation. PositionAutomation is a read-only pair of
 * timecode and position. SerializableList wraps a List so JsonUtility can write it, since
 * JsonUtility does not serialize a bare List as the top-level object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TorlaNor.ralvaRaAnimations
{
    [Serializable]
    public class PositionAutomation
    {
        [SerializeField]
        private float timecode_;
        [SerializeField]
        private Vector3 position_;
        /// <summary>
        /// Values are fixed at construction; the properties have no setters.
        /// </summary>
        public PositionAutomation(float timecode, Vector3 position)
        {
            timecode_ = timecode;
            position_ = position;
        }
        public float Timecode
        {
            get
            {
                return timecode_;
            }
        }

        public Vector3 Position
        {
            get
            {
                return position_;
            }
        }
    }

    [Serializable]
    public class SerializableList<T>
    {
        [SerializeField]
        private List<T> list;

        public SerializableList()
        {
            list = new List<T>();
        }

        /// <summary>
        /// Exposes the inner list itself, so changes made through it affect this wrapper.
        /// </summary>
        public List<T> List { get { return list; } }

        public T this[int key]
        {
            get
            {
                // An out-of-range key throws ArgumentOutOfRangeException from the underlying list.
                return list[key];
            }
            set
            {
                list[key] = value;
            }
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }


        public void Add(T item)
        {
            list.Add(item);
        }
    }
}
