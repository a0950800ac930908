using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace ElriZa
{
    public class Settings
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string af;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ag;

        public string Phone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return af;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                af = value;
            }
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ag = value;
            }
        }
    }
}
