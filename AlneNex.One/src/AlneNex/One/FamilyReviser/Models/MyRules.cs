/*
 * Serializable holder of an integer version and a list of Rule objects, created empty so the list
 * starts non-null.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.One.FamilyReviser.Models
{
    [Serializable]
    public class MyRules
    {
        public int Version
        {
            get; set;
        }

        public List<Rule> Rules
        {
            get;
            set;
        } = new List<Rule>();
    }
}
