/*
 * Proposes a name for a duplicate of a view: the view's name without the characters a view name
 * may not hold, followed by " Copy " and the first number that gives a name no view has yet
 * ("{3D}" with "3D Copy 1" taken gives "3D Copy 2").
 */
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.SectionBox.Operations;

public static class NameHelper
{
    public static string BuildValidDuplicateName(List<string> existingNames, string viewName, char[] invalidCharacters)
    {
        string baseName = string.Concat(viewName.Where(c => !invalidCharacters.Contains(c))).Trim();
        var taken = new HashSet<string>(existingNames);

        int number = 1;
        string candidate;
        do
        {
            candidate = $"{baseName} Copy {number++}";
        }
        while (taken.Contains(candidate));

        return candidate;
    }
}
