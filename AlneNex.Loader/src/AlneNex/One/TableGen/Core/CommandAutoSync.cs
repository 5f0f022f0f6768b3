/*
 * Command stub declared without Transaction or Regeneration attributes; its runs forward by full
 * name.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.TableGen.Core;

public sealed class CommandAutoSync : ProxyExternalCommand;
