/*
 * Six sealed classes each hold one static field, so separate parts of the add-in can share a value
 * without passing it. Each field is null until some code assigns it, and every reader sees the
 * same reference.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using AlneNex.One.FamilyReviser.UI.Windows;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using Google.Apis.Auth.OAuth2;

namespace Support
{
	internal sealed class CredentialHolder
	{
		internal static UserCredential Credential;
	}

	internal sealed class FamilyReviserMainWindowHolder
	{
		internal static MainWindow Window;
	}

	internal sealed class PointCloudFilterHolder
	{
		internal static PointCloudFilter PointCloudFilter;
	}

	internal sealed class ElementCollectionHolder
	{
		/// <summary>
		/// Changes made through this reference are seen by every other reader of the field.
		/// </summary>
		internal static ICollection<Element> Elements;
	}

	internal sealed class FamilyInfoListHolder
	{
		internal static IList<FamilyInfo> Families;
	}

	internal sealed class SharedParameterListHolder
	{
		internal static List<SharedParameterInfo> SharedParameters;
	}
}
