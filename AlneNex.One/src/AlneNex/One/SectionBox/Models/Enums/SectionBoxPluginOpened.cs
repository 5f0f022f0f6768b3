/*
 * Where the section-box tool was opened from: SplitButton (0) or FromPlugin (1).
 */
namespace AlneNex.One.SectionBox.Models.Enums;
public enum SectionBoxPluginOpened
{
    SplitButton,
    FromPlugin
}
