using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Talranor.Tests
{
    // The test host runs from the SDK's own folder, and Application.StartupPath names that folder:
    // the files the build puts beside Talranor.exe (Param.ini, the ffmpeg launchers, the
    // video-edit folder) are put there too,
    // and every run starts as a fresh install.
    internal static class ProgramFolder
    {
        [ModuleInitializer]
        internal static void Prepare()
        {
            // A window would take the test's thread for its own context, and the runner's continuations
            // posted there would never run once the test ends; a test that needs one sets it.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            foreach (string start in new[] { "LoadOpenCv", "MendClicks" }) // as Program.Main does
                typeof(Talranor.UI.Media).Assembly.GetType("Talranor.Program").GetMethod(start, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            string from = AppDomain.CurrentDomain.BaseDirectory;
            string to = Application.StartupPath;
            File.Copy(Path.Combine(from, "Param.ini"), Path.Combine(to, "Param.ini"), true);
            Directory.CreateDirectory(Path.Combine(to, "ffmpeg"));
            foreach (string tool in Directory.GetFiles(Path.Combine(from, "ffmpeg")))
            {
                File.Copy(tool, Path.Combine(to, "ffmpeg", Path.GetFileName(tool)), true);
            }
            Directory.CreateDirectory(Path.Combine(to, "desk", "videoedit"));
            DeleteDatabase();
        }

        // The licence database's connections are pooled (Pooling=true): a pooled connection would
        // still write to the deleted file, so the pool is emptied first.
        internal static void DeleteDatabase()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(Path.Combine(Application.StartupPath, "Talranor.db"));
        }
    }
}
