/*
 * Two-valued enum naming an equality test: equal or not equal.
 */
using System.Collections.Generic;


namespace GAME
{
    public enum Comparer
    {
        Equal,
        NotEqual
    }
}
