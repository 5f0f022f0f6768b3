/*
 * Colours groups of IColorable items, where a group is every item sharing one Category, and keeps
 * a per-item list of HSL entries so that a random colouring can be replayed. Every method sorts
 * items by Category and then by Name, so entry k always belongs to the k-th item in that order.
 * Randomize fills the list, UpdateAppliedColorSet rebuilds it from the items' current colours,
 * UpdateLightness and Uncolor rewrite it, and ApplyLastRandomColorSet reads it back. The random
 * source, the tolerance and the list are static but are reset by each constructor, so all
 * instances share them and a new instance discards the previous set. The ramp methods spread RGBA
 * channels linearly across groups and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;

public class ColorHandler
{
	private static Random _random;
	private static double __zeroCheckDelta;
	/// <summary>
	/// Holds one entry per item, not per group, so after Randomize the items of a group repeat the
	/// same entry.
	/// </summary>
	private static List<HslColor> __hslColors;
	private readonly object __colorRampApplying = new object();

	public ColorHandler()
	{
		_random = new Random();
		__zeroCheckDelta = 0.000000000000001;
		__hslColors = new List<HslColor>();
	}

	/// <summary>
	/// Colorlayar med slumpmässiga färger.
	/// </summary>
	public void Randomize(IEnumerable<IColorable> items, double minLightness = 0.3,
						  double maxLighness = 0.8)
	{
		__hslColors.Clear();

		// Sorting before grouping puts the groups in Category order and the items inside each
		// group in Name order, which is how items are lined up with list entries.
		Dictionary<object, List<IColorable>> colorables = items
														  .OrderBy(colorable => colorable.CategoryName)
														  .ThenBy(colorable => colorable.SortingValue)
														  .GroupBy(colorable => (object)colorable.CategoryName)
														  .ToDictionary(
															  group => group.Key,
															  group => group.ToList());

		foreach (KeyValuePair<object, List<IColorable>> colorableGroup in colorables)
		{
			// One hue, saturation and lightness is drawn per group: hue from 0 to 360 degrees and
			// saturation from 0 to 1.
			double random = _random.NextDouble() * 360;
			double saturation = _random.NextDouble();
			double lightness = RandomRange(minLightness, maxLighness);

			Color appliedColor = ConvertHslToRgb(random, saturation, lightness);

			foreach (IColorable item in colorableGroup.Value)
			{
				item.Color = appliedColor;
				// An entry is added once per item, so the list length equals the item count that
				// ApplyLastRandomColorSet checks.
				__hslColors.Add(new HslColor(random, saturation, lightness));
			}
		}
	}

	public void UpdateAppliedColorSet(IEnumerable<IColorable> colorables)
	{
		// Replaces the stored set with the items' current colours, one entry per item in
		// Category-then-Name order, so a later replay reproduces what is shown now.
		__hslColors = colorables
					  .OrderBy(colorable => colorable.CategoryName)
					  .ThenBy(colorable => colorable.SortingValue)
					  .Select(FetchStartSet)
					  .ToList();
	}

	public void ApplyLastRandomColorSet(IEnumerable<IColorable> items,
										bool lightnessChanged = false)
	{
		Dictionary<object, List<IColorable>> orderedItems = items
															.OrderBy(item => item.CategoryName)
															.ThenBy(item => item.SortingValue)
															.GroupBy(item => (object)item.CategoryName)
															.ToDictionary(
																group => group.Key,
																group => group.ToList());

		// Entries are matched by position only. When the count differs, a fresh random set is
		// drawn with the preferred lightness range, and that call also rebuilds the list.
		if (items.Count() == __hslColors.Count)
		{
			// Counts items rather than groups, so when the group loop starts it points at the
			// group's first item.
			int colorableIndex = 0;

			foreach (KeyValuePair<object, List<IColorable>> group in orderedItems)
			{
				double lightness = 0;

				// The new lightness is drawn once per group. Every item in the group is then
				// coloured with it and stores it in its own entry, so a later replay shows it too.
				if (lightnessChanged)
				{
					lightness = RandomRange(PreferencesManager.Instance.MinLightness,
											PreferencesManager.Instance.MaxLightness);
					var hsl =
						__hslColors
						.ElementAt(
							colorableIndex);
					hsl.Lighness = lightness;

					__hslColors[colorableIndex] = hsl;
				}

				foreach (IColorable colorable in group.Value)
				{
					double hue, saturation;

					var hsl =
						__hslColors
						.ElementAt(
							colorableIndex);

					hue = hsl.Hue;
					saturation = hsl.Saturation;

					// Without a lightness change, each item keeps its own stored lightness, which
					// can differ within a group after UpdateLightness.
					if (!lightnessChanged)
					{
						hsl =
							__hslColors
							.ElementAt(
								colorableIndex);
						lightness = hsl.Lighness;
					}
					else
					{
						hsl.Lighness = lightness;
						__hslColors[colorableIndex] = hsl;
					}

					colorable.Color = ConvertHslToRgb(hue, saturation, lightness);
					colorableIndex++;
				}
			}
		}
		else
		{
			Randomize(items, PreferencesManager.Instance.MinLightness,
					  PreferencesManager.Instance.MaxLightness);
		}
	}

	/// <summary>
	/// Draws a new lightness for every entry on its own and keeps hue and saturation. Nothing is
	/// recoloured until the set is replayed.
	/// </summary>
	public void UpdateLightness()
	{
		var updatedColorList = new List<HslColor>();

		foreach (HslColor hslColor in __hslColors)
		{
			HslColor lastRunSlice = hslColor;
			double lightness = RandomRange(PreferencesManager.Instance.MinLightness,
										   PreferencesManager.Instance.MaxLightness);
			lastRunSlice.Lighness = lightness;
			updatedColorList.Add(lastRunSlice);
		}

		__hslColors = updatedColorList;
	}

	/// <summary>
	/// Färgbehandlar element med färgskala.
	/// </summary>
	public async Task ApplyColorRamp(ColorRamp colorRamp, IEnumerable<IColorable> items)
	{
		var colorables = items
						 .OrderBy(colorable => colorable.CategoryName)
						 .ThenBy(colorable => colorable.SortingValue)
						 .GroupBy(colorable => (object)colorable.CategoryName)
						 .ToDictionary(group => group.Key, group => group.ToList());

		Color startColor = colorRamp.StartColor, endColor = colorRamp.EndColor;

		int groupCount = colorables.Count();

		// The step is the signed channel difference split over groupCount - 1 intervals, or over
		// 1 for a single group, so a channel falls when the end is lower. For example, three groups
		// with start R 0 and end R 200 give a step of 100 and the values 0, 100 and 200, and start
		// R 200 and end R 0 give -100 and the values 200, 100 and 0.
		double redStep =
			(endColor.R - startColor.R) / (double) (groupCount - 1 == 0 ? 1 : groupCount - 1);
		double greenStep =
			(endColor.G - startColor.G) / (double) (groupCount - 1 == 0 ? 1 : groupCount - 1);
		double blueStep =
			(endColor.B - startColor.B) / (double) (groupCount - 1 == 0 ? 1 : groupCount - 1);
		double alphaStep =
			(endColor.A - startColor.A) / (double) (groupCount - 1 == 0 ? 1 : groupCount - 1);

		foreach (KeyValuePair<object, List<IColorable>> group in colorables)
		{
			// This is the group's position among the keys, so the first group gets the start
			// colour.
			int groupIndex = colorables.Keys.ToList().IndexOf(group.Key);

			// Casting to byte drops the fraction, so 127.5 becomes 127.
			Color gradientColor = Color.FromArgb(
				(byte) (startColor.A + alphaStep * groupIndex),
				(byte) (startColor.R + redStep * groupIndex),
				(byte) (startColor.G + greenStep * groupIndex),
				(byte) (startColor.B + blueStep * groupIndex));

			foreach (IColorable colorable in group.Value)
			{
				colorable.Color = gradientColor;
			}
		}
	}

	public void Uncolor(IEnumerable<IColorable> items)
	{
		Color              transparentColor = Color.FromArgb(255, 255, 255, 255);
		List<HslColor>     hslColorList     = new();
		using IEnumerator<IColorable> colorables = items.GetEnumerator();
		while (colorables.MoveNext())
		{
			colorables.Current.Color = transparentColor;
		}

		// The list keeps its length, with one white entry per old entry, so a replay with the same
		// items still passes the count check and shows white.
		for (int i = 0; i < __hslColors.Count; i++)
		{
			hslColorList.Add(ConverRgbToHsl(transparentColor.A, transparentColor.R, transparentColor.G,
											transparentColor.B));
		}

		__hslColors = hslColorList;
	}

	public void ApplyTwoColoredColorRamp(ColorRamp ramp, IEnumerable<IColorable> items)
	{
		var colorables = items
						 .OrderBy(colorable => colorable.CategoryName)
						 .ThenBy(colorable => colorable.SortingValue)
						 .GroupBy(colorable => (object)colorable.CategoryName)
						 .ToDictionary(group => group.Key, group => group.ToList());

		Color startColor = ramp.StartColor, endColor = ramp.EndColor;
		int   groupCount = colorables.Count();

		// Signed differences let a channel fall as well as rise. For example, five groups with
		// start R 200 and end R 0 give a step of -50 and the values 200, 150, 100, 50 and 0.
		double redStep =
			Convert.ToDouble(endColor.R - startColor.R) / Convert.ToDouble(groupCount - 1 == 0 ? 1 : groupCount - 1);
		double greenStep =
			Convert.ToDouble(endColor.G - startColor.G) / Convert.ToDouble(groupCount - 1 == 0 ? 1 : groupCount - 1);
		double blueStep =
			Convert.ToDouble(endColor.B - startColor.B) / Convert.ToDouble(groupCount - 1 == 0 ? 1 : groupCount - 1);
		double alphaStep =
			Convert.ToDouble(endColor.A - startColor.A) / Convert.ToDouble(groupCount - 1 == 0 ? 1 : groupCount - 1);

		for (int i = 0; i < groupCount; i++)
		{
			var gradientColor = Color.FromArgb(
				(byte) (startColor.A + alphaStep * i),
				(byte) (startColor.R + redStep * i),
				(byte) (startColor.G + greenStep * i),
				(byte) (startColor.B + blueStep * i));

			// Index i picks the i-th group in the dictionary's enumeration order.
			foreach (IColorable item in colorables.Values.ElementAt(i))
			{
				item.Color = gradientColor;
			}
		}
	}

	/// <summary>
	/// Konerterar en färg angiven med anknytning i perceptuell skala i HSL till 
	/// sRGB project hanteringen.
	/// </summary>
	/// <param name="hue">Kromatika</param>
	/// <param name="saturation">Mättadhet</param>
	/// <param name="lightness">Ljusstyrka</param>
	/// <param name="alpha">Transparence</param>
	public Color ConvertHslToRgb(double hue, double saturation, double lightness,
								 int alpha = 255)
	{
		// Inputs outside their ranges are clamped, not rejected.
		hue = Math.Max(0,      Math.Min(360, hue));
		saturation = Math.Max(0, Math.Min(1, saturation));
		lightness = Math.Max(0,  Math.Min(1, lightness));
		alpha = Math.Max(0,      Math.Min(255, alpha));

		// Zero saturation gives a grey whose three channels all equal lightness times 255.
		if (Math.Abs(saturation) < __zeroCheckDelta)
		{
			// Formatting to two decimals, parsing back and calling Convert.ToInt32 rounds halves
			// to the even neighbour, so lightness 0.5 gives 127.5 and then 128.
			return Color.FromArgb((byte) alpha, (byte) (Math.Max(0,
																 Math.Min(255, Convert.ToInt32(double.Parse($"{lightness * 255:0.00}"))))
														)
								, (byte) (Math.Max(0,
												   Math.Min(255, Convert.ToInt32(double.Parse($"{lightness * 255:0.00}"))))
										 )
								, (byte) (Math.Max(0,
												   Math.Min(255, Convert.ToInt32(double.Parse($"{lightness * 255:0.00}"))))
										 )
							);
		}

		// chroma2 and chroma1 are the upper and lower channel bounds of the standard HSL-to-RGB
		// conversion, and chroma is the hue as a fraction of a full turn.
		double chroma2 = lightness < 0.5
							 ? lightness * (1 + saturation)
							 : lightness + saturation - lightness * saturation;
		double chroma1 = 2 * lightness - chroma2;
		double chroma  = hue / 360;

		double[] rawColors = new double[3];
		rawColors[0] = chroma + 1.0 / 3.0;
		rawColors[1] = chroma;
		rawColors[2] = chroma - 1.0 / 3.0;

		// Each sample is wrapped into 0 to 1 and then mapped in pieces: it rises from chroma1 to
		// chroma2 below one sixth, stays at chroma2 below one half, falls back below two thirds,
		// and is chroma1 otherwise. For hue 0, saturation 1 and lightness 0.5, red samples 1/3 and
		// gets 1, green samples 0 and gets 0, and blue wraps to 2/3 and gets 0, which gives pure
		// red.
		for (int i = 0; i < 3; i++)
		{
			if (rawColors[i] < 0)
			{
				rawColors[i] += 1.0;
			}

			if (rawColors[i] > 1)
			{
				rawColors[i] -= 1.0;
			}

			if (rawColors[i] * 6 < 1)
			{
				rawColors[i] = chroma1 + (chroma2 - chroma1) * 6 * rawColors[i];
			}
			else if (rawColors[i] * 2 < 1)
			{
				rawColors[i] = chroma2;
			}
			else if (rawColors[i] * 3 < 2)
			{
				rawColors[i] = chroma1 + (chroma2 - chroma1) * (2.0 / 3.0 - rawColors[i]) * 6;
			}
			else
			{
				rawColors[i] = chroma1;
			}
		}

		// Uses the same rounding and clamping as the grey case.
		return Color.FromArgb(
			(byte) alpha,
			(byte) (Math.Max(0,
							 Math.Min(255, Convert.ToInt32(double.Parse($"{rawColors[0] * 255:0.00}"))))
				   ),
			(byte) (Math.Max(0,
			                 Math.Min(255, Convert.ToInt32(double.Parse($"{rawColors[1] * 255:0.00}"))))
			       ),
			(byte) (Math.Max(0,
			                 Math.Min(255, Convert.ToInt32(double.Parse($"{rawColors[2] * 255:0.00}"))))
			       ));
	}

	/// <summary>
	/// Uses System.Drawing's hue in degrees, its saturation and its brightness. The alpha byte is
	/// only used to build the colour and is not kept in the result.
	/// </summary>
	public HslColor ConverRgbToHsl(byte a, byte r, byte g, byte b)
	{
		var drawingColor = System.Drawing.Color.FromArgb(a, r, g, b);

		float hue        = drawingColor.GetHue();
		float saturation = drawingColor.GetSaturation();
		float lightness  = drawingColor.GetBrightness();

		return new HslColor(hue, saturation, lightness);
	}

	/// <summary>
	/// Returnerar värden mellan a och b.
	/// </summary>
	/// <param name="a">Inklusive</param>
	private double RandomRange(double a, double b)
	{
		// Maps a uniform draw in [0, 1) onto the span from a toward b. For a = 0.3 and b = 0.8, a
		// draw of 0.5 gives 0.55.
		return _random.NextDouble() * (b - a) + a;
	}

	/// <summary>
	/// Reads the item's current colour so that UpdateAppliedColorSet can store it.
	/// </summary>
	private HslColor FetchStartSet(IColorable item)
	{
		return ConverRgbToHsl(item.Color.A, item.Color.R, item.Color.G, item.Color.B);
	}
}
