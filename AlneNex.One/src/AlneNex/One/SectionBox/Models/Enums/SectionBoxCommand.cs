/*
 * Section-box actions: Create is 0 and the default, Toggle is 1.
 */
namespace AlneNex.One.SectionBox.Models.Enums;
public enum SectionBoxCommand
{
    Create,
    Toggle
}
