/* Stand-in for the native OptiX/CUDA baker (liboptix_baker.so): only the functions that
   Module1 calls. It has no CUDA device, and its baker holds nothing to release. */
#include <stdbool.h>
#include <stdlib.h>

void *AllocateMemory(unsigned long long n) { return malloc(n); }

void delete(void *p, unsigned long long n) { free(p); }

bool IsEnabled(void) { return false; }

void DestructOptixBaker(void *p) { }
