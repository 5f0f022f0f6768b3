/*
 * Settings for family export: whether to delete backups, the maximum backup count and export by
 * category.
 */
namespace AlneNex.One.FamilyReviser.Interfaces
{
    public interface IRepositorySettings
    {
        bool IsDeleteBackup { get; set; }

        int MaximumBackups { get; set; }

        bool ExportByCategory { get; set; }
    }
}
