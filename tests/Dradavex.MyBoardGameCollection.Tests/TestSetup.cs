using System;
using System.IO;
using AndroidHost;
using Xunit;

// The app and its stand-ins keep one UI loop and static state per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dradavex.MyBoardGameCollection.Tests
{
    /// <summary>Starts the app through MainActivity on a new data folder, as a user's first start does.</summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "mbgc-test-" + Guid.NewGuid().ToString("N"));
        protected readonly Driver Phone;

        /// <param name="consentGiven">False plays a first start, where the consent popup opens; true skips it.</param>
        protected AppTest(bool consentGiven = true)
        {
            App.ConsentGiven = consentGiven;
            Phone = new Driver(DataDir);
            Phone.Start();
        }

        public virtual void Dispose()
        {
            if (!Phone.IsFinished)
                Phone.Stop();
        }
    }
}
