using Xunit;

// Every UIControls test touches static Forms state: one collection, run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIControls.Tests
{
    [CollectionDefinition("Forms")]
    public class FormsCollection : ICollectionFixture<FormsFixture> { }

    public class FormsFixture
    {
        public FormsFixture() => Xamarin.Forms.Platform.Stub.PlatformStub.Init();
    }
}
