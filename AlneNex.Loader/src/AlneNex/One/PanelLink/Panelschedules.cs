/*
 * Manual stub named Panelschedules; the add-in type must match this exact full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.PanelLink;

[Transaction(TransactionMode.Manual)]
public sealed class Panelschedules : ProxyExternalCommand;
