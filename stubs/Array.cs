// A stand-in for UnityScript's Array: the indexer and sort() that carsController_Script calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        // Setting an index past the end grows the array.
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index)
                {
                    items.Add(null);
                }
                items[index] = value;
            }
        }

        // Ascending.
        public void sort()
        {
            items.Sort();
        }
    }
}
