// Stand-in for the maker's common library (Daldarix.Common), which can't be had:
// only the members this project calls.
using System;

namespace Daldarix.Common.Interfaces
{
    public interface ILog
    {
    }
}

namespace Daldarix.Common.Base.Diagnostics
{
    using Daldarix.Common.Interfaces;

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new Log();
        }

        private sealed class Log : ILog
        {
        }
    }
}
