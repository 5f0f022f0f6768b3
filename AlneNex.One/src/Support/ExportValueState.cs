/*
 * Turns worksets, fill patterns, elements, views and key/text pairs into ExportValueDto items, and
 * supplies the filters, keys, comparer and text selectors that queries over them use. Model
 * objects become DTOs built from the long value of their id, a display text and the element name.
 * Fill patterns are first paired with their pattern and target in a PatternBindingRecord, so
 * filtering, ordering and labeling all read one record. Each static delegate field matches one
 * instance method and stays null until assigned.
 */
using System;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;

namespace Support;

internal static class ExportValueState
{
    /// <summary>
    /// Plain key/text holder; CreateExportValuePair passes both fields to ExportValueDtoBuilder, so
    /// either one is null if it was never set.
    /// </summary>
    internal class ExportValuePair
    {
        public string key;

        public string text;
    }

    [Serializable]
    internal sealed class ExportValueMappers
    {
        public static Func<Workset, ExportValueDto> WorksetToExportValue;

        public static Comparison<ExportValueDto> CompareExportValues;

        public static Func<ExportValueDto, string> ExportValueTextSelector;

        public static Func<ExportValueDto, string> ExportValueLabelSelector;

        public static Func<FillPatternElement, bool> IsFillPatternElementValid;

        public static Func<FillPatternElement, ExportValueDto> FillPatternElementToExportValue;

        public static Func<ExportValueDto, string> FillPatternExportText;

        public static Func<FillPatternElement, PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>> FillPatternTupleSelector;

        public static Func<PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>, bool> IsFillPatternTupleValid;

        public static Func<PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>, int> FillPatternTupleKey;

        public static Func<PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>, string> FillPatternTupleText;

        public static Func<PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>, ExportValueDto> FillPatternTupleToExportValue;

        public static Func<Element, ExportValueDto> ElementToExportValue;

        public static Func<ExportValueDto, string> ElementExportText;

        public static Func<View, bool> ViewExportFilter;

        public static Func<View, ExportValueDto> ViewToExportValue;

        public static Func<ExportValueDto, string> ViewExportText;

        public static Func<ExportValuePair, string> ExportValuePairText;

        public static Func<ExportValuePair, ExportValueDto> ExportValuePairToExportValue;

        public static Func<ExportValuePair, ExportValueDto> ExportValuePairToExportValueCopy;

        public static Func<Element, ExportValueDto> ElementToExportValueCopy;

        public static Func<ExportValueDto, string> ElementExportTextCopy;

        public static readonly ExportValueMappers DefaultExportValueMappers = ParameterExporter.CreateExportValueMappers();

        internal ExportValueDto CreateWorksetExportValue(Workset a)
        {
            // The id is the workset id's value from WorksetIdValueReader and the text is the
            // workset name; the third argument is the shared TextValueHolder.Text, not anything
            // read from the workset.
            return ExportValueDtoFactory.Create(WorksetIdValueReader.GetValue(SharedHolder183.GetWorksetId(a)), WorksetNameReader.GetName(a), TextValueHolder.Text);
        }

        internal int CompareExportValueText(ExportValueDto a, ExportValueDto b)
        {
            // With StringComparison.Ordinal the texts are ordered by UTF-16 code units, with no
            // case or culture folding, so "B" sorts before "a" because 'B' is 0x42 and 'a' is
            // 0x61.
            return StringOrderComparer.Compare(SectionOption.GetText(a), SectionOption.GetText(b), StringComparison.Ordinal);
        }

        internal string GetExportValueText(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }

        internal string GetExportValueLabel(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }

        internal bool IsFillPatternValid(FillPatternElement a)
        {
            // Accepts only patterns whose target from SheetSlot181.GetTarget is Drafting, so Model
            // patterns are rejected here, unlike in IsFillPatternTupleUsable, which admits both.
            return SheetSlot181.GetTarget(FillPatternElementReader.GetFillPattern(a)) == FillPatternTarget.Drafting;
        }

        internal ExportValueDto CreateFillPatternExportValue(FillPatternElement a)
        {
            // Uses the element's id value as the key, the FillPattern's own name as the text and
            // the element name as the third field.
            return ExportValueDtoFactory.Create(ElementIdValueReader.GetValue(InstanceHolder0943.GetId(a)), InstanceHolder1035.GetPatternName(FillPatternElementReader.GetFillPattern(a)), Holder76.GetElementName(a));
        }

        internal string GetFillPatternExportText(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }

        internal PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget> CreateFillPatternTuple(FillPatternElement a)
        {
            // Reads the pattern once and takes the target from that same instance, so the three
            // fields of the record describe one pattern.
            FillPattern pattern = FillPatternElementReader.GetFillPattern(a);
            return new PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget>(a, pattern, SheetSlot181.GetTarget(pattern));
        }

        internal bool IsFillPatternTupleUsable(PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget> a)
        {
            // Keeps Drafting and Model targets; any other FillPatternTarget value fails.
            FillPatternTarget target = InstanceHolder3375.GetTarget(a);
            return target == FillPatternTarget.Drafting || target == FillPatternTarget.Model;
        }

        internal int GetFillPatternTupleFlag(PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget> a)
        {
            // Ordering key: Drafting maps to 0 and every other target to 1, so an ascending sort
            // puts drafting patterns before model ones.
            return InstanceHolder3375.GetTarget(a) != FillPatternTarget.Drafting ? 1 : 0;
        }

        internal string GetFillPatternTupleText(PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget> a)
        {
            return InstanceHolder1035.GetPatternName(PatternBindingPatternReader.GetPattern(a));
        }

        internal ExportValueDto CreateFillPatternTupleExportValue(PatternBindingRecord<FillPatternElement, FillPattern, FillPatternTarget> a)
        {
            // Chooses the label by target, and the text becomes the pattern name followed by the
            // label in square brackets: a pattern named Solid with drafting label D gives "Solid
            // [D]".
            string targetLabel = InstanceHolder3375.GetTarget(a) == FillPatternTarget.Drafting
                ? DraftingLabelProvider.GetLabel()
                : SheetSlot25.GetLabel();
            FillPatternElement element = PatternBindingElementReader.GetElement(a);
            string text = StringJoiner2.Concat(InstanceHolder1035.GetPatternName(PatternBindingPatternReader.GetPattern(a)), " [", targetLabel, "]");
            return ExportValueDtoFactory.Create(ElementIdValueReader.GetValue(InstanceHolder0943.GetId(element)), text, Holder76.GetElementName(PatternBindingElementReader.GetElement(a)));
        }

        internal ExportValueDto CreateElementExportValue(Element a)
        {
            // Element DTO: the id value, the name from SharedHolder266.GetName and the element
            // name from Holder76.GetElementName; CreateViewExportValue and
            // CreateElementExportValueCopy build the same shape.
            return ExportValueDtoFactory.Create(ElementIdValueReader.GetValue(InstanceHolder0943.GetId(a)), SharedHolder266.GetName(a), Holder76.GetElementName(a));
        }

        internal string GetElementExportText(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }

        internal bool IsViewExportable(View a)
        {
            // Passes a view only when Holder0922.IsTemplate reports true for it.
            return Holder0922.IsTemplate(a);
        }

        internal ExportValueDto CreateViewExportValue(View a)
        {
            return ExportValueDtoFactory.Create(ElementIdValueReader.GetValue(InstanceHolder0943.GetId(a)), SharedHolder266.GetName(a), Holder76.GetElementName(a));
        }

        internal string GetViewExportText(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }

        internal string GetExportValuePairText(ExportValuePair a)
        {
            return a.text;
        }

        internal ExportValueDto CreateExportValuePair(ExportValuePair a)
        {
            // Builds the DTO from the string key and text through ExportValueDtoBuilder, not
            // through the id-based ExportValueDtoFactory used for model objects.
            return ExportValueDtoBuilder.Create(a.key, a.text);
        }

        internal ExportValueDto CreateExportValuePairCopy(ExportValuePair a)
        {
            return ExportValueDtoBuilder.Create(a.key, a.text);
        }

        internal ExportValueDto CreateElementExportValueCopy(Element a)
        {
            return ExportValueDtoFactory.Create(ElementIdValueReader.GetValue(InstanceHolder0943.GetId(a)), SharedHolder266.GetName(a), Holder76.GetElementName(a));
        }

        internal string GetElementExportTextCopy(ExportValueDto a)
        {
            return SectionOption.GetText(a);
        }
    }
}
