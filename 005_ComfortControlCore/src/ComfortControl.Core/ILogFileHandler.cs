/*
 * Turns a path string into a Stream that callers write log output to.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
    public interface ILogFileHandler 
    {
 
        [MethodImpl(MethodImplOptions.NoInlining)]
        Stream GetWriteStream(string path);

    }
}
