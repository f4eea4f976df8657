// Replaces the piece of the UnityScript runtime (UnityScript.Lang.dll) that the scripts call: a
// list made from an object[] and read by an int index. Not its code.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;
        public Array(object[] values) { items = new List<object>(values); }
        public object this[int index] { get { return items[index]; } }
    }
}
