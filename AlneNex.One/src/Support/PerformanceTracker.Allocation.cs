namespace Support
{
    internal partial class PerformanceTracker
    {
    }

    internal partial class StepTracker
    {
    }
}
