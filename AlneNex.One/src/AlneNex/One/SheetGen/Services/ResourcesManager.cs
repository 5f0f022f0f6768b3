/*
 * Gives the add-in one shared ResourceDictionary, loaded from a component pack URI the first time
 * Instance is read. FindResource looks a key up through the dictionary indexer, which returns null
 * rather than throwing when the key is absent.
 */
using System;
using System.Windows;

namespace AlneNex.One.SheetGen.Services
{
    public class ResourcesManager
    {
        private static ResourcesManager instance;

        private readonly ResourceDictionary resources;

        private ResourcesManager()
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("/alnenex.one;component/SheetGen/SheetGen.Core/Resources/ResourceDictionary.xaml", UriKind.RelativeOrAbsolute);
            resources = resourceDictionary;
        }

        public static ResourcesManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ResourcesManager();
                }
                return instance;
            }
        }

        public object FindResource(string name)
        {
            return resources[name];
        }
    }
}
