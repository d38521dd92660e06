using System;
using System.Collections.Generic;
using VALLAREX.ExceptionHandlers;
using Xunit;

namespace VALLAREX.ExceptionHandlers.Tests
{
    public class DispatcherTests
    {
        // A handler as a host installs one: it records what the dispatcher hands it.
        class Recorder : Handler
        {
            public readonly List<Exception> Seen = new List<Exception>();
            public void Handle(ExceptionEvent anEvent) { Seen.Add(anEvent.GetException()); }
        }

        [Fact]
        public void InstalledHandlerGetsTheExceptionUnlessItIsSilent()
        {
            Recorder fallback = new Recorder();
            Recorder installed = new Recorder();
            ExceptionDispatcher.SetDefaultHandler(fallback);
            ExceptionDispatcher.Install(installed);
            ExceptionDispatcher.Install(new Recorder());    // same type: ignored

            Exception boom = new InvalidOperationException("boom");
            ExceptionDispatcher.Handle(boom);
            Assert.Same(boom, Assert.Single(installed.Seen));
            Assert.Same(boom, Assert.Single(fallback.Seen));

            ExceptionDispatcher.Handle(new SilentException(new Exception("quiet")));
            Assert.Single(installed.Seen);
            Assert.Equal(2, fallback.Seen.Count);

            ExceptionDispatcher.Handle(new Exception("campo "), "non trovato");
            Assert.StartsWith("campo non trovato", installed.Seen[1].Message);
        }
    }
}
