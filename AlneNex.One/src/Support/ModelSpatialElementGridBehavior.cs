/*
 * Closes the generic grid selection behaviour over ModelSpatialElement rows, adding nothing of its
 * own.
 */
using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.RoomPro.Models;

namespace Support;

internal class ModelSpatialElementGridBehavior : DataGridSelectionBehavior<ModelSpatialElement>
{
    public ModelSpatialElementGridBehavior() { }
}
