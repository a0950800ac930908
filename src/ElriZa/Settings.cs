/*
 * Mutable holder for the Phone and Password that Common.LoadSetting reads from the user-settings
 * XML; both stay null until assigned.
 */
using System.Diagnostics;


namespace ElriZa
{
    public class Settings
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _password;

        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
    }
}
