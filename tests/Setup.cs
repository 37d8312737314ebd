// The engine stand-in is static: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// GKExtension's native methods are registered before any test compiles one of its methods.
[assembly: Xunit.TestFramework("GameKitSetup", "Tests")]

public class GameKitSetup : Xunit.Sdk.XunitTestFramework
{
	public GameKitSetup(Xunit.Abstractions.IMessageSink sink) : base(sink) { GameKit.Register(); }
}
