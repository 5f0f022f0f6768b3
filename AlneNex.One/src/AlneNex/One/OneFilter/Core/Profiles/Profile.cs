/*
 * One saved profile of a profile bar (written from its callers): the name it is kept under and the
 * settings it holds.
 */
namespace AlneNex.One.Commons.Profiles
{
    public class Profile
    {
        public string FilterName { get; set; }

        public string ProfileData { get; set; }
    }
}
