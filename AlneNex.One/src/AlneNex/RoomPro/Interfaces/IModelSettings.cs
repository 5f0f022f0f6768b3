/*
 * Marks the settings a settings tab hands back (view, naming or parameter settings).
 */
namespace AlneNex.RoomPro.Interfaces
{
    public interface IModelSettings
    {
    }
}
