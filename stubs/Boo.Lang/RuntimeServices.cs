// Replaces the piece of the UnityScript runtime (Boo.Lang.dll) that the scripts call. Not its code.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) { return System.Convert.ToInt32(value); }
    }
}
