using System;
using UnityEngine;


    /// <summary>
    /// My extension.
    /// </summary>
    public static class MyExtension
{
        /// <summary>
        /// Rounds to the nearest multiple of 376.
        /// </summary>
        public static float RoundTo376(this  float value)
        {
            // Midpoints round to even: 188 gives 0, 564 gives 752.
            return (float)Math.Round(value / 376d) * 376f;
        }
}
