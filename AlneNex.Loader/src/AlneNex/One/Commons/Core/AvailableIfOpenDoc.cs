/*
 * Availability stub separate from RibbonHandler+AvailableIfOpenDoc despite the shared simple name.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.Commons.Core;

public sealed class AvailableIfOpenDoc : ProxyAvailability;
