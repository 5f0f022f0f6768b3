/*
 * Comparers that order ContainerViewModel rows, one by the container's Name and one by its Number (its mark), each with
 * a generic and a non-generic Compare so either interface can be used. A true direction sorts
 * ascending with culture-sensitive string.Compare, and false reverses the order; null text
 * compares as an empty string.
 */
using System.Collections;
using System.Collections.Generic;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;

namespace Support
{
    internal class ContainerNameComparer : IComparer, IComparer<ContainerViewModel>
    {
        private readonly bool _direction;
        public ContainerNameComparer(bool direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            string xx = (x as ContainerViewModel).Name ?? "";
            string yy = (y as ContainerViewModel).Name ?? "";

            // Multiplying by -1 flips the order: comparing A with B gives -1 ascending and 1
            // descending.
            return (_direction ? 1 : -1) * string.Compare(xx, yy);
        }

        public int Compare(ContainerViewModel x, ContainerViewModel y)
        {
            string xx = x.Name ?? "";
            string yy = y.Name ?? "";
            return (_direction ? 1 : -1) * string.Compare(xx, yy);
        }
    }

    internal class ContainerLabelComparer : IComparer, IComparer<ContainerViewModel>
    {
        private readonly bool _direction;
        public ContainerLabelComparer(bool direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            // A null row, or one that is not a ContainerViewModel, counts as an empty mark and so
            // sorts first when ascending.
            string xx = (x as ContainerViewModel)?.Number ?? "";
            string yy = (y as ContainerViewModel)?.Number ?? "";
            return (_direction ? 1 : -1) * string.Compare(xx, yy);
        }
        public int Compare(ContainerViewModel x, ContainerViewModel y)
        {
            string xx = x?.Number ?? "";
            string yy = y?.Number ?? "";
            return (_direction ? 1 : -1) * string.Compare(xx, yy);
        }
    }
}
