/*
 * Availability stub with no members, relying entirely on its ProxyAvailability base.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.SectionBox.ExternalCommands;

public sealed class AvailableIfThreeDViewOpened : ProxyAvailability;
