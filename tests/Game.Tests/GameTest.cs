using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Base of every test: a fresh engine (no objects, time zero) and a fresh save folder.
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Host.Reset();
            Directory.CreateDirectory(SaveDir);
            Host.PersistentDataPath = SaveDir;
        }

        public virtual void Dispose()
        {
            Host.Reset();
            try { Directory.Delete(SaveDir, true); } catch (IOException) { }
        }
    }
}
