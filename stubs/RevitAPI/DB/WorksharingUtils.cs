// Revit API stand-in (host program): who holds an element of a workshared model. The stand-in has
// one user, who owns every element, so no element is held by another user.
namespace Autodesk.Revit.DB
{
    public enum CheckoutStatus { OwnedByCurrentUser = 0, OwnedByOtherUser = 1, NotOwned = 2 }

    public static class WorksharingUtils
    {
        public static CheckoutStatus GetCheckoutStatus(Document document, ElementId elementId) =>
            document.IsWorkshared ? CheckoutStatus.OwnedByCurrentUser : CheckoutStatus.NotOwned;
    }
}
