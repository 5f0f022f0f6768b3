/*
 * Availability stub with no members; all of its behavior comes from ProxyAvailability.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.HideInViews.ExternalCommands;

public sealed class AvailableIfProjectElementSelected : ProxyAvailability;
