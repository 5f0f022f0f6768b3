/*
 * Recolours one or more element collections from a single dialog. The constructor takes the chosen
 * collections and the dialog window, and copies the current colour into Color only when there is
 * exactly one collection. ApplyCommand then writes that colour to every collection and hides the
 * window.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class ColorizeRowViewModel : ViewModelBase
    {
        #region Public Properties

        /// <summary>
        /// The color command
        /// </summary>
        public Commons.Models.CommandBase ApplyCommand
        {
            get
            {
                // A new command object is built on every read of ApplyCommand. Execution copies
                // Color once, assigns it to every collection in the list, then closes the window.
                return new Commons.Models.CommandBase(
                                () =>
                                {
                                    Color color = Color;
                                    if(elementsCollections != null)
                                    {
                                        color = Color;
                                        // Every collection gets the same colour and loses its
                                        // previous one. With an empty list, nothing changes.
                                        elementsCollections.ForEach(a => a.Color = color);
                                    }
                                    // The window is hidden even when there are no collections to
                                    // colour.
                                    _window.Hide();
                                },
                                (parem) =>
                                {
                                    Color collectionColor = Color;
                                    // The command is always enabled, so Apply can run before any
                                    // colour has been picked.
                                    return true;
                                });
            }
        }

        /// <summary>
        /// Gets or sets the primary color.
        /// </summary>
        /// <value>The primary color.</value>
        public Color Color
        {
            get
            {
                return primaryColor;
            }

            set
            {
                primaryColor = value;
                OnPropertyChanged(() => Color);
            }
        }

        /// <summary>
        /// Gets or sets the color lightness.
        /// </summary>
        /// <value>The color lightness.</value>
        public double ColorLightness
        {
            get
            {
                return colorLightness;
            }

            set
            {
                colorLightness = value;
                OnPropertyChanged(() => ColorLightness);
            }
        }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// The primary color
        /// </summary>
        private Color primaryColor;

        /// <summary>
        /// The color lightness
        /// </summary>
        private double colorLightness;

        /// <summary>
        /// The elements collections
        /// </summary>
        private readonly List<ElementsCollection> elementsCollections;

        private readonly ColorizeRowWindow _window;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorizeRowViewModel"/> class.
        /// </summary>
        /// <param name="wnd">The WND.</param>
        public ColorizeRowViewModel(List<ElementsCollection> collections, ColorizeRowWindow wnd)
        {
            // The colour is seeded only for a single collection. With two or more collections,
            // Color keeps its default value until the user picks one. A null list throws here,
            // because Count() needs a sequence.
            if(collections.Count() == 1)
            {
                this.Color = collections.First().Color;
            }
            _window = wnd;
            this.elementsCollections = collections;
        }

        #endregion Constructors
    }
}
