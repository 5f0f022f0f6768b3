/*
 * Keeps one replaceable process-wide instance holding a file path; that instance is never null at
 * start, and its FilePath starts as null.
 */
using System;

namespace AlneNex.One.FamilyReviser.Models
{
    [Serializable]
    public class AutoRemember
    {
        private static AutoRemember _Instance = new() ;

        public string FilePath { get; set; }

        internal static AutoRemember Instance
        {
            get => _Instance;
            set => _Instance = value;
        }

    }
}
