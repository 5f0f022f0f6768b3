/*
 * Callback signature that receives the list of instances when an apply step finishes.
 */
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Utils.Delegates;

public delegate void ApplyFinishedHandler(List<Instance> instances);
