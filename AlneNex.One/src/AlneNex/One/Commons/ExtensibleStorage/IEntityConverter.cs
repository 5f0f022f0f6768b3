using System;

using Autodesk.Revit.DB.ExtensibleStorage;



namespace AlneNex.One.Commons.ExtensibleStorage
{
    /// <summary>
    /// Introduces conversion between various entities.
    /// </summary>
    public interface IEntityConverter
    {
        /// <summary>
        /// Converts <see cref="IRevitEntity"/> to Revit <see cref="Autodesk.Revit.DB.ExtensibleStorage.Entity"/>.
        /// </summary>
        /// <param name="revitEntity">A specific entity considered for conversion.</param>
        /// <returns>A new instance of <see cref="Autodesk.Revit.DB.ExtensibleStorage.Entity"/> created based on a specific entity.</returns>
        Entity Convert(IRevitEntity revitEntity);

        /// <summary>
        /// Converts <see cref="Autodesk.Revit.DB.ExtensibleStorage.Entity"/> to an entity of type <typeparamref name="TRevitEntity"/>.
        /// </summary>
        /// <typeparam name="TRevitEntity">A type of entity that must adhere to the application specific entity.</typeparam>
        /// <param name="entity">An instance of Revit <see cref="Autodesk.Revit.DB.ExtensibleStorage.Entity"/> considered for conversion.</param>
        /// <returns>A new instance of <typeparamref name="TRevitEntity"/> object created based on the <paramref name="entity"/>.</returns>
        TRevitEntity Convert<TRevitEntity>(Entity entity) where TRevitEntity : class, IRevitEntity;


    }
}
