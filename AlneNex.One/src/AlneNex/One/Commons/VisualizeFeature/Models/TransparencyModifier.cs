/*
 * Converts a colour's alpha channel into a Revit surface transparency override. A table built once
 * per instance maps each whole percentage from 0 to 100 to an alpha value. Every
 * SetSurfaceTransparency overload passes its alpha to the integer version, which finds the
 * matching percentage and writes its complement. Exceptions from the lookup or the override are
 * passed to the ICustomLogger service's Error method instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using Support;
using Color = System.Windows.Media.Color;


namespace AlneNex.One.Commons.VisualizeFeature.Models
{
    public class TransparencyModifier
    {
        /// <summary>
        /// Keys are percentages from 0 to 100, and each value is the alpha that percentage reaches.
        /// The values rise strictly, so no two keys share an alpha.
        /// </summary>
        private readonly Dictionary<int, int> alphaMap;

        public TransparencyModifier()
        {
            alphaMap = BuildAlphaMap();
        }

        /// <summary>
        /// Sets the transparency for surface pattern (i.e. render appearance VS graphics view override color) for given element
        /// </summary>
        public void SetSurfaceTransparency(OverrideGraphicSettings overrideGraphicSettings,
            System.Drawing.Color color)
        {
            SetSurfaceTransparency(overrideGraphicSettings, color.A);
        }

        /// <summary>
        /// Sets the transparency for surface pattern (i.e. render appearance VS graphics view override color) for given element
        /// </summary>
        public void SetSurfaceTransparency(OverrideGraphicSettings overrideGraphicSettings,
            Color color)
        {
            SetSurfaceTransparency(overrideGraphicSettings, color.A);
        }

        /// <summary>
        /// Sets the transparency for surface pattern (i.e. render appearance VS graphics view override color) for given element
        /// </summary>
        public void SetSurfaceTransparency(OverrideGraphicSettings overrideGraphicSettings, int alpha)
        {
            try
            {
                int transparency;

                // An exact match takes its key. Otherwise the first key whose alpha exceeds the
                // input is used, so alpha 128, which falls between 127 at key 50 and 130 at key
                // 51, rounds up to 51.
                if (alphaMap.Any(a => a.Value == alpha))
                {
                    var current = alphaMap.First(a => a.Value == alpha);
                    transparency = current.Key;
                }
                else if (alphaMap.Any(a => a.Value > alpha))
                {
                    var next = alphaMap.First(a => a.Value > alpha);
                    transparency = next.Key;
                }
                else
                {
                    // Only alphas above 255 reach this branch, and they take key 100.
                    var last = alphaMap.Last();
                    transparency = last.Key;
                }

                // Revit reads 0 as opaque and 100 as fully see-through, so key 51 gives
                // transparency 49, alpha 255 gives 0 and alpha 0 gives 100.
                overrideGraphicSettings.SetSurfaceTransparency(100 - transparency);
            }
            catch (Exception e)
            {
                GeneralFunction.Container.GetService<ICustomLogger>(false).Error(e);
            }
        }

        private Dictionary<int, int> BuildAlphaMap()
        {
            var dictionary = new Dictionary<int, int>();
            dictionary.Add(0, 0);
            for (var i = 1; i <= 100; i++)
            {
                // The int cast truncates, so key 50 gives 127 and key 100 gives 255.
                var num = (double)i * 255 / 100;
                dictionary.Add(i, (int)num);
            }

            return dictionary;
        }
    }
}
