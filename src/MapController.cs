/*
 * Defines two enums that name the map choices and the winning character choices.
 */
using UnityEngine;

namespace LinePuzzle
{
    public enum MapType
    {
        /// <summary>
        /// Values are implicit from zero, so korea is 0 and uk is 3.
        /// </summary>
        korea,
        egypt, 
        japan,
        uk,
    }
    
    public enum WinCharacterType
    {
        lesser,
        rabbit,
        squirrel,
        seal,
        alligator,
        
    }
}
