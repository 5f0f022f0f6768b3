/*
 * Progress callback that takes a percent and a message.
 */
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Delegates;
public delegate void CreateSheetsAndViewsProgressHandler(int percent, string message);
