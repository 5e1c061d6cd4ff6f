// Stand-in for the Boo.Lang runtime library that Unity's script compiler shipped; no registry serves it.
// The scripts use only Hash (a Hashtable) and import the namespace Boo.Lang.Runtime.
namespace Boo.Lang
{
    public class Hash : System.Collections.Hashtable
    {
    }
}

namespace Boo.Lang.Runtime
{
    // Holds the namespace that the scripts import; they call nothing in it.
    static class RuntimeServices
    {
    }
}
