/*
 * Holders of texts the tool hides (its product name, its version, the discipline labels of the
 * category picker, the progress title); each gives back its own name, as no file holds the texts.
 */
namespace Support
{
    internal static class ScheduleImportOption
    {
        internal static string csza() => nameof(csza);
    }

    internal static class SharedInstance104
    {
        internal static string azqs() => nameof(azqs);
    }

    internal static class xag
    {
        internal static string cqvy() => nameof(cqvy);
    }

    internal static class InstanceHolder1576
    {
        internal static string crtr() => nameof(crtr);
    }

    internal static class SharedHolder394
    {
        internal static string bjte() => nameof(bjte);
    }

    internal static class InstanceHolder363
    {
        internal static string bcxy() => nameof(bcxy);
    }

    internal static class Holder142
    {
        internal static string bohl() => nameof(bohl);
    }

    internal static class nrf
    {
        internal static string bxhs() => nameof(bxhs);
    }

    internal static class mbm
    {
        internal static string btyr() => nameof(btyr);
    }

    internal static class SableDial
    {
        internal static string brrd() => nameof(brrd);
    }

    internal static class xdi
    {
        internal static string crcx() => nameof(crcx);
    }
}
