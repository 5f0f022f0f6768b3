/*
 * Fixes DataGridSelectionBehavior to FamilyTypeInfo rows and adds no members.
 */
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.UIBehaviours.Behaviors;

namespace AlneNex.One.FamilyReviser.UI.Behaviors;
public class FamilyInfoSelectionBehavior : DataGridSelectionBehavior<FamilyTypeInfo>;
