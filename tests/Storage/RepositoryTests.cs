/*
 * Checks that Repository settings survive a restart by starting a new Repository for each
 * simulated process. Each start loads the app assembly into its own collectible load context, so
 * Init runs again on the same root. Each test instance uses its own temp root, which Dispose
 * deletes. Reload gives other test classes a fresh start on the data folder of the shared
 * Repository.Instance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using BrileRia.Storage;
using Xunit;

namespace Tests.Storage
{
    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own GUID-named
        /// temp root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "brileria-storage-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The root exists only if a test created it; deletion is recursive.
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        /// <summary>
        /// Repository.Init keeps the first instance of a process; a fresh load of the app core
        /// gives the Repository a new process would start with.
        /// </summary>
        private static dynamic StartRepository(string root)
        {
            var context = new AssemblyLoadContext(null, isCollectible: true);
            var type = context.LoadFromAssemblyPath(typeof(Repository).Assembly.Location).GetType(typeof(Repository).FullName);
            type.GetMethod(nameof(Repository.Init)).Invoke(null, new object[] { root, null });
            return type.GetProperty(nameof(Repository.Instance)).GetValue(null);
        }

        /// <summary>
        /// The Repository a new process starts with on the data folder of the tests' Repository.
        /// </summary>
        internal static dynamic Reload()
        {
            // The Repository's private folder lies inside the root given to Init, so its parent is
            // passed to the new start.
            var folder = (string)typeof(Repository).GetField("_pathRootDataDirectory", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Repository.Instance);
            return StartRepository(Path.GetDirectoryName(folder));
        }

        [Fact]
        public void ChangedValuesAreSavedAndReadBackByTheNextStart()
        {
            var first = StartRepository(_root);
            // Init creates the "lorritor" folder under the root.
            Assert.True(Directory.Exists(Path.Combine(_root, "lorritor")));
            Assert.False((bool)first.WelcomePages.Visited);

            // There is no save call, so these setters must write to disk themselves for the next
            // start to read them.
            first.WelcomePages.Visited = true;
            first.AppLanguage.Value = "de";
            first.TestMode.Enabled = true;

            var next = StartRepository(_root);
            Assert.True((bool)next.WelcomePages.Visited);
            Assert.Equal("de", (string)next.AppLanguage.Value);
            Assert.True((bool)next.TestMode.Enabled);
            // StoveLevels was never set, so "10" is the default value after a restart.
            Assert.Equal("10", (string)next.StoveLevels.Value);
        }

        [Fact]
        public void AnEmptySavedFileFallsBackToTheDefaultFiles()
        {
            Directory.CreateDirectory(Path.Combine(_root, "lorritor"));
            Directory.CreateDirectory(Path.Combine(_root, "defaultfiles"));
            // A saved file holding JSON null counts as empty. The default file also carries an
            // unknown key, which must not stop appLanguage from being read.
            File.WriteAllText(Path.Combine(_root, "lorritor", "settings.json"), "null");
            File.WriteAllText(Path.Combine(_root, "defaultfiles", "settings.json"), "{\"appLanguage\":\"fr\",\"unknown\":\"x\"}");

            var repository = StartRepository(_root);

            Assert.Equal("fr", (string)repository.AppLanguage.Value);
        }
    }
}
