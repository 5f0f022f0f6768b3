/*
 * The hash code that goes with ServiceDescriptorComparer.Equals: it mixes the same fields that
 * Equals compares (service type, lifetime, implementation type, and whether a factory is set).
 */
using System;

namespace AlneNex.One.Commons.Container
{
    public partial class IoC
    {
        public partial class ServiceDescriptorComparer
        {
            public int GetHashCode(ServiceDescriptor obj)
            {
                if (obj == null) return 0;
                return HashCode.Combine(obj.ServiceType, obj.Lifetime, obj.ImplementationType, obj.ImplementationFactory != null);
            }
        }
    }
}
