/*
 * Holds the GUID of a shared parameter. Written from its caller.
 */
namespace AlneNex.One.ParaManager.Commons.Models
{
    public class GuidEnum
    {
        public GuidEnum(System.Guid guid)
        {
            Guid = guid;
        }

        public System.Guid Guid { get; }
    }
}
