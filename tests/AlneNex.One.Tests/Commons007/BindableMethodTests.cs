using Xunit;
using AlneNex.One.Commons.UI.Progress;

namespace AlneNex.One.Tests.Commons007;

public class BindableMethodTests
{
    private sealed class RecordingWindow : IProgressWindow
    {
        public int Closed;
        public int Refreshed;
        public void Refresh() => Refreshed++;
        public void CloseWindow() => Closed++;
    }

    [Fact]
    public void BoundName_BecomesCommandThatRunsTheMethod()
    {
        var window = new RecordingWindow();
        var cancellation = new CancellationTokenSource();
        var model = new ProgressModel(window, cancellation);

        var command = model.Commands["OnWindowClosed"];
        Assert.True(command.CanExecute(null));
        command.Execute(null);

        Assert.True(cancellation.IsCancellationRequested);
        Assert.Equal(1, window.Closed);
    }

    [Fact]
    public void NotifiesByExpressionAndCallerName()
    {
        var model = new ProgressModel(new RecordingWindow(), new CancellationTokenSource());
        var changed = new List<string>();
        model.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        model.Init(40, "Title");
        model.ShowProgress(10);

        Assert.Contains("Maximum", changed);
        Assert.Equal(" 25%", model.ProgressStatus);
    }
}
