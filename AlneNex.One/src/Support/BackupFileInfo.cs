/*
 * Plain data holder that pairs a file name with an integer backup index; both properties only read
 * and write their fields.
 */
namespace Support;

class BackupFileInfo
{
    private string fileName;
    private int backupIndex;

    public BackupFileInfo()
    {
    }

    public string FileName
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }

    public int BackupIndex
    {
        get
        {
            return backupIndex;
        }
        set
        {
            backupIndex = value;
        }
    }
}
