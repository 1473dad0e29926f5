/*
 * Every instance compares equal to every other; anything else, including null, makes CompareTo
 * return 1.
 */
using System;

namespace Common
{
    public class VoidParameterResultWithDbRowVersion : IComparable
    {
        public int CompareTo(object obj)
        {
            if (obj is VoidParameterResultWithDbRowVersion)
            {
                return 0;
            }


            return 1;
        }
    }
}
