/*
 * Treats two containers as the same only when the element id, link instance id and document title
 * all match. This keeps apart the same element seen through different links or documents.
 */
using AlneNex.One.OneFilter.ContainsFeature.Models;
using System.Collections.Generic;

namespace Support
{
    internal class ElementsContainerComparer : IEqualityComparer<ElementsContainer>
    {
        public ElementsContainerComparer() { }

        public bool Equals(ElementsContainer first, ElementsContainer second)
        {
            if (first is null || second is null)
                return false;
            if (first.ContainerElement.Id.Value == second.ContainerElement.Id.Value)
            {
                if (first.LinkInstanceId == second.LinkInstanceId)
                    return first.DocumentTitle == second.DocumentTitle;
            }
            return false;
        }

        public int GetHashCode(ElementsContainer obj)
        {
            // The hash comes from one string that joins the element id, link id, name and title,
            // so all of them feed a single string hash.
            string elementId = obj.ContainerElement.Id.ToString();
            long linkInstanceId = obj.LinkInstanceId;
            return string.Concat(elementId, linkInstanceId.ToString(), obj.ContainerElementName, obj.DocumentTitle).GetHashCode();
        }
    }
}
