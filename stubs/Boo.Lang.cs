// Stand-in for the Boo.Lang runtime library that Unity's script compiler shipped; no registry serves it.
// The scripts use only Hash (a Hashtable).
namespace Boo.Lang
{
    public class Hash : System.Collections.Hashtable
    {
    }
}
