/*
 * Availability stub with no members, relying entirely on its ProxyAvailability base.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.Commons.Core;

public sealed class AvailableIfModelDocOpened : ProxyAvailability;
