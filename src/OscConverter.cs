/*
 * Converts messages between the app's OscMessage, an address with object arguments, and extOSC's
 * OSCMessage, element by element in order. Only float, int and string values pass. Any other
 * argument or OSC value type throws NotSupportedException, so one unsupported element fails the
 * whole message. The overloads are chosen by the static parameter type.
 */
using System;
using TorlaNor.Core;
using extOSC;

namespace TorlaNor
{
    public static class OscConverter
    {
        public static OSCMessage Convert(OscMessage oscMessage)
        {
            var oscMessageArguments = new OSCValue[oscMessage.Arguments.Length];
            for (int i = 0; i < oscMessageArguments.Length; ++i)
            {
                oscMessageArguments[i] = Convert(oscMessage.Arguments[i]);
            }

            return new OSCMessage(oscMessage.Address, oscMessageArguments);
        }

        public static OscMessage Convert(OSCMessage oscMessage)
        {
            var arguments = new object[oscMessage.Values.Count];
            for (int i = 0; i < arguments.Length; ++i)
            {
                arguments[i] = Convert(oscMessage.Values[i]);
            }

            return new OscMessage(oscMessage.Address, arguments);
        }

        private static OSCValue Convert(object argument)
        {
            // Matching is on the exact runtime type, so a double or long is rejected rather than
            // narrowed, and a null argument throws NullReferenceException at GetType.
            var type = argument.GetType();

            if (type == typeof(float)) { return OSCValue.Float((float)argument); }
            if (type == typeof(int)) { return OSCValue.Int((int)argument); }
            if (type == typeof(string)) { return OSCValue.String((string)argument); }

            throw new NotSupportedException("Designated type not supported by OSC");
        }

        private static object Convert(OSCValue value)
        {
            switch (value.Type)
            {
                case OSCValueType.Float: return value.FloatValue;
                case OSCValueType.Int: return value.IntValue;
                case OSCValueType.String: return value.StringValue;
                default: throw new NotSupportedException("Designated type not supported by OSC");
            }
        }
    }
}
