/*
 * Whether an upload sends a single table or several tables.
 */
namespace AlneNex.One.Morta.Enums
{
    public enum UploadTypes
    {
        SingleTableUpload,
        MultipleTableUpload
    }
}
