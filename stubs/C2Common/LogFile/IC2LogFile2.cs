// Replacement of the maker's common library (C2Common.LogFile): the log that a caller hands in.
using System;

namespace C2Common.LogFile
{
    public interface IC2LogFile2
    {
        void LogException(Exception ex);
    }
}
