/*
 * Point cloud engine kinds: predefined, randomized points or file based.
 */
namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine;

public enum PointCloudEngineType
{
    Predefined,
    RandomizedPoints,
    FileBased
}
