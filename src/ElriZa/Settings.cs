using System.Diagnostics;
using System.Runtime.CompilerServices;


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
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _phone;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _phone = value;
            }
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _password = value;
            }
        }
    }
}
