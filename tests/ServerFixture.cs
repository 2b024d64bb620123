using System;
using System.IO;
using System.Threading.Tasks;
using CytaRix.Logging;
using Server;
using Xunit;

/// <summary>One server stand-in per test class, and a way to wait for a client's callback.</summary>
public sealed class ServerFixture : IDisposable
{
    public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    public StubServer Server { get; } = StubServer.Start();

    public ILogger Logger { get; } = new FileLogger(Path.Combine(Path.GetTempPath(), "MobiWinLocoTests"), "server");

    /// <summary>Starts the call off the test's synchronization context and waits for the first value it reports.</summary>
    public static T Wait<T>(Action<Action<T>> start)
    {
        var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Task.Run(() => start(value => result.TrySetResult(value)));
        Assert.True(result.Task.Wait(Timeout), "no answer from the client");
        return result.Task.Result;
    }

    public void Dispose() => Server.Dispose();
}
