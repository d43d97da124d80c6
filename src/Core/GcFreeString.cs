/*
 * Keeps a StringBuilder whose capacity and maximum capacity both equal the given length, so its
 * text is rewritten in the same buffer. Each formatting write clears the builder, adds the new
 * value and pads the rest with emptyChar_ up to the full length. Append adds text without clearing
 * or padding.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using StringLeakTest;

namespace TorlaNor.Core
{
    public class GcFreeString : IGcFreeString
    {
        private string string_;
        private readonly StringBuilder stringBuilder_;
        private readonly char emptyChar_ = ' ';

        public GcFreeString(int length)
        {
            // Because maximum capacity equals capacity, any write that would go past length throws
            // ArgumentOutOfRangeException.
            stringBuilder_ = new StringBuilder(length, length);
            CreateGarbageFreeString(stringBuilder_);
        }

        public GcFreeString(int length, char emptyChar)
        {
            stringBuilder_ = new StringBuilder(length, length);
            emptyChar_ = emptyChar; 
        }

        public string String
        {
            get
            {
                // An empty builder, whether new or just cleared, returns string.Empty instead of
                // calling ToString.
                if (stringBuilder_.Length == 0)
                {
                    return string.Empty;
                }
                return stringBuilder_.ToString();
            }
        }

        private void FormatFromDataTypeTemplate<T>(string format, T value) where T:IConvertible
        {
            stringBuilder_.Length = 0;
            stringBuilder_.ConcatFormat(format, value);
            FillUpWithEmptyCharacters();
        }

        public void FormatFromDataType(string format, int value)
        {
            FormatFromDataTypeTemplate(format, value);
        }

        public void FormatFromDataType(string format, float value)
        {
            FormatFromDataTypeTemplate(format, value);
        }

        public void Append<T>(T value)
        {
            stringBuilder_.Append(value);
        }

        public void FromDataType<T>(T data)
        {
            stringBuilder_.Length = 0;
            stringBuilder_.Append(data);
            FillUpWithEmptyCharacters();
        }

        public void Clear()
        {
            // Padding and then setting Length back to 0 leaves the builder empty, so String then
            // returns string.Empty.
            stringBuilder_.Length = 0;
            FillUpWithEmptyCharacters();
            stringBuilder_.Length = 0;
        }

        private void FillUpWithEmptyCharacters()
        {
            // Example: with length 6, the text "-90°" (4 characters) gets two emptyChar_ appended,
            // giving 6 characters.
            for (var i = stringBuilder_.Length; i < stringBuilder_.Capacity; i++)
            {
                stringBuilder_.Append(emptyChar_);
            }
        }

        private void CreateGarbageFreeString(StringBuilder sb)
        {
            // Reads the builder's private _str field by reflection; if the runtime has no such
            // field, this step is skipped.
            var strField = sb.GetType().GetField("_str", BindingFlags.NonPublic | BindingFlags.Instance);
            if (strField == null)
            {
                return;
            }
            string_ = (string)strField.GetValue(sb);
            Clear();
        }
    }
}
