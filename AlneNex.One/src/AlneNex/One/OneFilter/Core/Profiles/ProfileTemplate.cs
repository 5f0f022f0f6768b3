/*
 * Base of the saved profiles the tools keep (written from its subclasses): the name the profile is
 * stored under and a copy of it.
 */
using System;

namespace AlneNex.One.Commons.Profiles
{
    [Serializable]
    public abstract class ProfileTemplate
    {
        public string FilterName { get; set; }

        public abstract ProfileTemplate Clone();
    }
}
