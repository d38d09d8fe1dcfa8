/* Stand-in for the native core library libspark, which is not part of the project.
   It exports the entry points the C# declares with DllImport("libspark"), written from their callers. */
#include <stdint.h>
