// Stand-in for the CytaLin.Commons logger interface: the two members the code calls. The library's
// caller hands a logger in.
using System;

namespace CytaLin.Commons.Interfaces
{
    public interface ICytaLin
    {
        void Debug(string message, Exception exception = null);
        void Error(string message, Exception exception = null);
    }
}
