/*
 * Parameter group sources: default, custom, attached file, current file.
 */
namespace AlneNex.One.ParaManager.Enums;

public enum GroupTypes
{
    Default,
    Custom,
    AttachedFile,
    CurrentFile
}
