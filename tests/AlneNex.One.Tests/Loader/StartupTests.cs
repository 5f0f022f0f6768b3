using System.Reflection;
using AlneNex.Loader;
using Xunit;

namespace AlneNex.One.Tests.Loader;

public class StartupTests
{
    [Fact]
    public void A_missing_metadata_key_fails_in_the_loader_and_in_the_add_in_as_the_code_says()
    {
        var readLoaderKey = typeof(Main).GetMethod("GetRequiredAssemblyMetadataValue", BindingFlags.NonPublic | BindingFlags.Static)!;
        var loaderError = Assert.IsType<InvalidOperationException>(
            Assert.Throws<TargetInvocationException>(() => readLoaderKey.Invoke(null, new object[] { "NoSuchKey" })).InnerException);
        Assert.Contains("Assembly metadata 'NoSuchKey' is missing", loaderError.Message);

        var readAddinKey = typeof(ExternalCommandHelper).GetMethod("LoadMetadataValue", BindingFlags.NonPublic | BindingFlags.Static)!;
        var addinError = Assert.IsType<InvalidOperationException>(
            Assert.Throws<TargetInvocationException>(() => readAddinKey.Invoke(null, new object[] { "NoSuchKey" })).InnerException);
        Assert.Contains("Assembly metadata 'NoSuchKey' is missing", addinError.Message);
    }
}
