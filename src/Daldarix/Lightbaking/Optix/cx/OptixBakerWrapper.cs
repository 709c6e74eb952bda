using System;
using Daldarix.Common.Base.Diagnostics;
using Daldarix.Common.Interfaces;

namespace Daldarix.Lightbaking.Optix.cx
{
    public class OptixBakerWrapper : IDisposable
    {
        /// <summary>
        /// Checks if CUDA is available on the system
        /// </summary>
        /// <returns>True if CUDA is available, false otherwise</returns>
        public static bool isCudaAvailable()
        {
            return Module1.IsEnabled();
        }


        // Native handle to the C++ optix_baker instance (heap-allocated).
        private unsafe OptixBaker* _optixBaker;

        // Destructor logic: delete the native object and null the pointer.
        private void InternalDestructor()
        {
            InternalFinalizer();
        }

        // Finalizer logic: only frees unmanaged resources.
        private unsafe void InternalFinalizer()
        {
            var handle = _optixBaker;
            // Null after an earlier release, so a second Dispose call frees nothing twice.
            if (handle != null)
            {
                // The native destructor must run before its memory is returned.
                Module1.DestructOptixBaker(handle);
                Module1.delete(handle, 96ul);
            }

            _optixBaker = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both paths free the same native handle, since no managed members need releasing.
            if (disposing)
            {
                InternalFinalizer();
            }
            else
            {
                InternalFinalizer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Keeps this object reachable until the native release above has finished.
            GC.KeepAlive(this);
        }

        private static ILog _log = LogManager.GetLogger(typeof(OptixBakerWrapper));
    }
}
