// Stand-in for the third-party library DosPath, written from this program's calls: gives the
// path that this system uses for a file, which here is its full path (there are no short names).
using System.IO;

namespace DosPath
{
    public class DosPath
    {
        public string GetDosPath(string FilePath)
        {
            return FilePath.Length == 0 ? FilePath : Path.GetFullPath(FilePath);
        }
    }
}

namespace OSProgressCSharp
{
    // Stand-in for the namespace of the third-party library OSProgressCSharp, which the program
    // imports and uses no type of.
    internal class Namespace
    {
    }
}
