/*
 * Parameter discipline groups, numbered from zero, unlike the other Disciplines enums, which start
 * at 1.
 */
namespace AlneNex.One.ParaManager.Core.Models.Enums
{
    public enum Disciplines
    {
        Common,
        Structural,
        HVAC,
        Electrical,
        Piping,
        Energy,
        Infrastructure
    }
}
