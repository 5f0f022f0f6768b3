/*
 * Holds two process-wide IoC instances, each created on first read under one shared lock, so
 * concurrent first reads get the same object. The setters replace an instance without taking that
 * lock, and setting null makes the next read create a fresh IoC.
 */
using AlneNex.One.Commons.Container;

namespace Support
{
    internal static class ContainerHolder
    {
        private static IoC _container;
        private static IoC _secondaryContainer;
        private static readonly object _syncRoot = new object();

        internal static IoC Container
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_container == null)
                    {
                        _container = new IoC();
                    }
                    return _container;
                }
            }
            set
            {
                _container = value;
            }
        }

        internal static IoC SecondaryContainer
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_secondaryContainer == null)
                    {
                        _secondaryContainer = new IoC();
                    }
                    return _secondaryContainer;
                }
            }
            set
            {
                _secondaryContainer = value;
            }
        }
    }
}
