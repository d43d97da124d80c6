using System;
using System.Globalization;
using UnityEngine;

namespace TorlaNor
{
    public class DecimalInputTextValidator
    {
        private const float maxDecibel_ = 24.0f;
        private const float minDecibel_ = -96.0f;

        /// <summary>
        /// Returns null while input is still partial (empty, a lone minus or a trailing dot) or
        /// when it makes no real change. Other text that float.Parse rejects throws. The dot is the
        /// decimal point whatever the system's culture.
        /// </summary>
        public float? Validate(string inputText, float currentDecibel)
        {
            if (inputText.Length == 0)
            {
                return null;
            }

            if (inputText == "-")
            {
                return null;
            }

            if (inputText[inputText.Length - 1] == '.')
            {
                return null;
            }

            var parseResult = float.Parse(inputText, CultureInfo.InvariantCulture);
            // Out-of-range input is pulled to the nearest limit, so typing 30 gives 24.
            parseResult = Mathf.Clamp(parseResult, minDecibel_, maxDecibel_);

            // A difference under 0.01 counts as no change, so 3.004 against 3.0 returns null.
            if (Math.Abs(currentDecibel - parseResult) < .01f)
            {
                return null;
            }
            
            return parseResult;
        }
    }
}
