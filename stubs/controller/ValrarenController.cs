// Stand-in for a Valraren pressure controller's command handling. There is no controller here:
// the GPIB stand-in and ControllerServer (Ethernet, and serial through socat) answer from this.
using System.Collections.Generic;

namespace ValrarenStandIn
{
    internal class ValrarenController
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private string sError = "";
        private int iUnstablePolls = 0;

        /// <summary>
        /// Takes one command without its terminator. Returns the answer for a query, else null.
        /// </summary>
        public string Handle(string command)
        {
            command = command.Trim();
            if (command == "")
            {
                return null;
            }

            if (command.Contains("?"))
            {
                string name = command.Substring(0, command.IndexOf('?')).Trim().ToUpperInvariant();
                string value;
                if (name == "*IDN")
                {
                    return "Valraren,Controller stand-in,0,1.0";
                }
                if (name == "STABLE")
                {
                    // Unstable for the first two polls after a stored value changes.
                    if (iUnstablePolls > 0)
                    {
                        iUnstablePolls--;
                        return "NO";
                    }
                    return "YES";
                }
                if (name == "ERROR")
                {
                    string error = sError == "" ? "NO ERROR" : sError;
                    sError = "";
                    return error;
                }
                if (values.TryGetValue(name, out value))
                {
                    return value;
                }
                return "E01 unknown query " + name;
            }

            string[] parts = command.Split(new[] { ' ', '\t' }, 2);
            if (parts.Length < 2 || parts[1].Trim() == "")
            {
                sError = "E02 no value given for " + parts[0].ToUpperInvariant();
                return null;
            }

            string key = parts[0].ToUpperInvariant();
            string newValue = parts[1].Trim();
            string oldValue;
            if (!values.TryGetValue(key, out oldValue) || oldValue != newValue)
            {
                iUnstablePolls = 2;
            }
            values[key] = newValue;
            return null;
        }
    }
}
