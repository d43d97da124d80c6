/*
 * Holds an OSC address and an argument array. The convenience constructors wrap zero or one int,
 * float or string argument into a new array.
 */
namespace TorlaNor.Core
{
    public class OscMessage
    {
        private string address_;
        private object[] arguments_;

        public OscMessage(string address, object[] arguments)
        {
            address_ = address;
            // The array is stored as given, not copied, so later writes to it by the caller change
            // what this message carries.
            arguments_ = arguments;
        }

        public OscMessage(string address) : this(address, new object[]{})
        {
        }

        public OscMessage(string address, int argument) : this(address, new object[] {argument})
        {
        }
        
        public OscMessage(string address, float argument) : this(address, new object[] {argument})
        {
        }
        
        public OscMessage(string address, string argument) : this(address, new object[] {argument})
        {
        }

        public string Address
        {
            get { return address_; }
        }

        public object[] Arguments
        {
            get { return arguments_; }
        }

        /// <summary>
        /// Returns the first argument and throws IndexOutOfRangeException for a message built with
        /// no arguments.
        /// </summary>
        public object Argument
        {
            get { return Arguments[0]; }
        }
    }
}
