// Stand-in for the UnityScript.Lang runtime library that Unity's script compiler shipped; no registry serves it.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // The scripts pass whole numbers only, which parseInt returns as they are.
        public static int parseInt(int value)
        {
            return value;
        }
    }
}
