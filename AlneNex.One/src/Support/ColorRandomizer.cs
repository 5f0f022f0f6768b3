/*
 * Assigns colours to colourable items grouped by their sorting value, and keeps the HSL colour last
 * given to each item so a later call can reapply or relight the same set. Randomize and
 * UpdateAppliedColorSet fill the stored list with one entry per item, sorted by sorting value and
 * then category name. ApplyLastRandomColorSet reads that list back in the same order, and UpdateLightness and
 * Uncolor rewrite it. The two ramp methods colour each group by its position among the groups and
 * leave the stored list as it is. ConvertHslToRgb turns stored values into the colours given to
 * the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Utilities;

namespace Support
{
    partial class ColorRandomizer
    {
        /// <summary>
        /// All four fields are static, so every instance shares them, and each new instance resets
        /// them in its constructor.
        /// </summary>
        private static Random Random;
        /// <summary>
        /// Added to every group's seed, so a given offset always reproduces the same hues and
        /// saturations.
        /// </summary>
        private static int RandomOffset;
        private static double epsilon;
        /// <summary>
        /// Holds one entry per item, not per group, in the sorted order; ApplyLastRandomColorSet
        /// depends on its count equalling the item count.
        /// </summary>
        private static List<HslColor> HslColors;

        public ColorRandomizer()
        {
            Random = new Random();
            RandomOffset = 1;
            epsilon = 1e-15;
            HslColors = new List<HslColor>();
        }

        public void Randomize(IEnumerable<IColorable> items, double minLightness = 0.3, double maxLighness = 0.8, bool fromCommand = false)
        {
            // Cleared first so the entries added below line up index for index with the sorted
            // items.
            HslColors.Clear();
            if (fromCommand)
                RandomOffset = RandomOffset + 10;

            foreach (KeyValuePair<string, List<IColorable>> grouped in items.OrderBy(x => x.SortingValue, new NameComparer(true)).ThenBy(x => x.CategoryName).GroupBy(x => x.SortingValue.ToString(), new NumericAwareStringComparer()).ToDictionary(x => x.Key, x => x.ToList()))
            {
                // The seed is a hash of the group key's characters plus the offset, so the group's
                // hue and saturation repeat for the same key and offset.
                Random = new Random(unchecked(grouped.Key.Aggregate(17, (h, c) => unchecked(h * 31 + c)) + RandomOffset));
                double Hue = Random.NextDouble() * 360;
                double Saturation = Random.NextDouble();
                double Lightness = getLightness(minLightness, maxLighness);

                Color convertedColor = ConvertHslToRgb(Hue, Saturation, Lightness);
                foreach (IColorable item in grouped.Value)
                {
                    item.Color = convertedColor;
                    // Added once per item, so a group of three items stores three identical
                    // entries.
                    HslColors.Add(new HslColor(Hue, Saturation, Lightness));
                }
            }
        }

        public void UpdateAppliedColorSet(IEnumerable<IColorable> colorables)
        {
            // Uses the same ordering as Randomize so that index i still refers to the same item
            // when the set is reapplied.
            HslColors = colorables.OrderBy(x => x.SortingValue, new NameComparer(true)).ThenBy(x => x.CategoryName).Select(ToHslColor).ToList();
        }

        public void ApplyLastRandomColorSet(IEnumerable<IColorable> items, bool lightnessChanged = false)
        {
            // Groups by the sorting value itself, while Randomize groups by its string form.
            Dictionary<object, List<IColorable>> groupedDictionary = items.OrderBy(x => x.SortingValue, new NameComparer(true)).ThenBy(x => x.CategoryName).GroupBy(x => x.SortingValue).ToDictionary(x => x.Key, x => x.ToList());

            // The stored colours are reused only when the item count matches; otherwise a fresh
            // set is generated below.
            if (items.Count() == HslColors.Count)
            {
                int i = 0;
                foreach (KeyValuePair<object, List<IColorable>> grouped in groupedDictionary)
                {
                    double newLightness = 0;
                    if (lightnessChanged)
                    {
                        // One new lightness per group; every item in the group then uses it and
                        // writes it back to its own stored entry, so a later reapply shows it too.
                        newLightness = getLightness(PreferencesManager.Instance.MinLightness, PreferencesManager.Instance.MaxLightness);
                        HslColor hslColor = HslColors.ElementAt(i);
                        hslColor.Lighness = newLightness;
                        HslColors[i] = hslColor;
                    }

                    foreach (IColorable item in grouped.Value)
                    {
                        double h,s;
                        h = HslColors.ElementAt(i).Hue;
                        s = HslColors.ElementAt(i).Saturation;
                        if (!lightnessChanged)
                            newLightness = HslColors.ElementAt(i).Lighness;
                        else
                            HslColors[i] = new HslColor(h, s, newLightness);
                        item.Color = ConvertHslToRgb(h, s, newLightness);
                        i++;
                    }
                }
            }
            else
            {
                // Passes no command flag, so the offset stays the same and the colours match the
                // last set made with that offset.
                Randomize(items, PreferencesManager.Instance.MinLightness, PreferencesManager.Instance.MaxLightness);
            }
        }

        /// <summary>
        /// Gives every stored entry a new lightness from the form's range, keeps hue and
        /// saturation, and applies nothing to the model.
        /// </summary>
        public void UpdateLightness()
        {
            List<HslColor> tempHslColors = new List<HslColor>();
            foreach (HslColor color in HslColors)
            {
                HslColor hslColor = color;
                double lightness = getLightness(PreferencesManager.Instance.MinLightness, PreferencesManager.Instance.MaxLightness);
                hslColor.Lighness = lightness;
                tempHslColors.Add(hslColor);
            }
            HslColors = tempHslColors;
        }

        /// <summary>
        /// Colours the items with the gradient's default ramp of the current settings (used when no ramp is chosen).
        /// </summary>
        public void ApplyDefaultGradient(IEnumerable<IColorable> items) => ApplyColorRamp(VisualizeSettings.Current.Gradient.DefaultColorRamp, items);

        public void ApplyColorRamp(ColorRamp colorRamp, IEnumerable<IColorable> items)
        {
            Dictionary<object, List<IColorable>> groupedDictionary = items.OrderBy(x => x.SortingValue, new NameComparer(true)).ThenBy(x => x.CategoryName).GroupBy(x => x.SortingValue).ToDictionary(x => x.Key, x => x.ToList());

            int groupedLength = groupedDictionary.Count();
            // Ratios run evenly from 0 to 1, e.g. five groups give 0, 0.25, 0.5, 0.75, 1. With one
            // group the step is infinite, but only ratio 0 is used; with none the loop does not
            // run.
            double step = 1.0 / (groupedLength - 1);
            double value = 0;

            foreach (KeyValuePair<object, List<IColorable>> grouped in groupedDictionary)
            {
                // White stays the colour when the brush is neither a gradient nor a solid colour.
                Color color = Color.FromRgb(255, 255, 255);
                if (colorRamp.Brush is GradientBrush gradientBrushColor)
                    color = gradientBrushColor.GetColorAtRatio(value);
                else if (colorRamp.Brush is SolidColorBrush solidBrushColor)
                    color = solidBrushColor.Color;

                foreach (IColorable item in grouped.Value)
                {
                    item.Color = color;
                }

                value = value + step;
            }
        }

        public void Uncolor(IEnumerable<IColorable> items)
        {
            System.Windows.Media.Color newColor = Color.FromRgb(255, 255, 255);
            List<HslColor> tempHslColors = new List<HslColor>();
            foreach (IColorable item in items)
                item.Color = newColor;

            // Keeps the stored count unchanged and makes every entry white, so a later reapply
            // with the same item count paints white again.
            for (int i = 0; i < HslColors.Count; i++)
            {
                tempHslColors.Add(ConverRgbToHsl(newColor.A, newColor.R, newColor.G, newColor.B));
            }

            HslColors = tempHslColors;
        }

        public void ApplyTwoColoredColorRamp(ColorRamp ramp, IEnumerable<IColorable> items)
        {
            Dictionary<object, List<IColorable>> groupedDictionary = items.OrderBy(x => x.SortingValue, new NameComparer(true)).ThenBy(x => x.CategoryName).GroupBy(x => x.SortingValue).ToDictionary(x => x.Key, x => x.ToList());

            Color firstColor = ramp.StartColor;
            Color secondColor = ramp.EndColor;

            int groupedLength = groupedDictionary.Count();
            // The divisor is forced to 1 for a single group, and Math.Abs turns the empty case's
            // -1 into 1. Example: R from 0 to 255 over four groups gives a step of 85, so 0, 85,
            // 170, 255.
            double r1Step = (double)(secondColor.R - firstColor.R) / Math.Abs(groupedLength - 1 == 0 ? 1 : groupedLength - 1);
            double g1Step = (double)(secondColor.G - firstColor.G) / Math.Abs(groupedLength - 1 == 0 ? 1 : groupedLength - 1);
            double b1Step = (double)(secondColor.B - firstColor.B) / Math.Abs(groupedLength - 1 == 0 ? 1 : groupedLength - 1);
            double a1Step = (double)(secondColor.A - firstColor.A) / Math.Abs(groupedLength - 1 == 0 ? 1 : groupedLength - 1);

            for (int i = 0; i < groupedLength; i++)
            {
                // The byte cast truncates, so three groups from 0 to 255 give 0, 127, 255.
                Color color = Color.FromArgb((byte)(firstColor.A + a1Step * i),
                    (byte)(firstColor.R + r1Step * i),(byte)(firstColor.G + g1Step * i),
                    (byte)(firstColor.B + b1Step * i));
                
                // Groups are taken by their position in the dictionary's enumeration.
                foreach (IColorable item in groupedDictionary.ElementAt(i).Value)
                    item.Color = color;
            }
        }

        public Color ConvertHslToRgb(double hue, double saturation, double lightness, int alpha = 255)
        {
            // Ensure values are within valid ranges
            hue = Math.Max(0, Math.Min(360, hue));
            // Inputs are clamped, so values outside the ranges are pulled to the nearest bound
            // rather than rejected.
            saturation = Math.Max(0, Math.Min(1, saturation));
            lightness = Math.Max(0, Math.Min(1, lightness));
            alpha = Math.Max(0, Math.Min(255, alpha));

            byte r, g, b;

            // A saturation of zero is grey: every channel is lightness times 255.
            if (saturation < epsilon)
            {
                // The value is formatted to two decimals, then Convert.ToInt32 rounds it to the
                // nearest integer, with halves going to the even one: L 0.5 gives 127.5, which
                // becomes 128.
                r = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{lightness * 255:0.00}"))));
                g = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{lightness * 255:0.00}"))));
                b = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{lightness * 255:0.00}"))));
                return Color.FromArgb((byte)alpha, r, g, b);
            }

            // Example: L 0.5 and S 1 give q 1 and p 0.
            double q = lightness < 0.5 ? lightness * (1 + saturation) : lightness + saturation - lightness * saturation;
            double p = 2 * lightness - q;
            double normalizedHue = hue / 360;

            double[] rgb = new double[3];
            // The three channels sample the hue a third of a turn apart; shifted values are
            // wrapped back into 0 to 1 below.
            rgb[0] = normalizedHue + 1.0 / 3;
            rgb[1] = normalizedHue;
            rgb[2] = normalizedHue - 1.0 / 3;

            for (int i = 0; i < 3; i++)
            {
                if (rgb[i] < 0) rgb[i]++;
                if (rgb[i] > 1) rgb[i]--;

                // With hue 0, red sits at 1/3 and takes q (255), green at 0 takes p, and blue
                // wraps to 2/3 and takes p, giving pure red.
                if (rgb[i] * 6 < 1)
                {
                    rgb[i] = p + (q - p) * 6 * rgb[i];
                }
                else if (rgb[i] * 2 < 1)
                {
                    rgb[i] = q;
                }
                else if (rgb[i] * 3 < 2)
                {
                    rgb[i] = p + (q - p) * (2.0 / 3 - rgb[i]) * 6;
                }
                else
                {
                    rgb[i] = p;
                }
            }

            r = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{rgb[0] * 255:0.00}"))));
            g = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{rgb[1] * 255:0.00}"))));
            b = (byte)Math.Max(0, Math.Min(255, Convert.ToInt32(Convert.ToDouble($"{rgb[2] * 255:0.00}"))));

            return Color.FromArgb((byte)alpha, r, g, b);
        }

        /// <summary>
        /// System.Drawing returns hue in degrees from 0 to 360, saturation, and brightness as HSL
        /// lightness; the alpha value has no effect on the result.
        /// </summary>
        public HslColor ConverRgbToHsl(byte a, byte r, byte g, byte b)
        {
            System.Drawing.Color col = System.Drawing.Color.FromArgb(a, r, g, b);
            float hue = col.GetHue();
            float saturation = col.GetSaturation();
            float lightness = col.GetBrightness();

            return new HslColor(hue, saturation, lightness);
        }

    }
}
