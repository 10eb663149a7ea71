/*
 * Base class for the tests. Its constructor deletes idadmin.ini and the cfg beside the running
 * executable, so each test starts without them. Test parallelism is turned off because every test
 * shares these two files. ReadBack loads the files with a new CAdmin, Find returns a named
 * control, and Invoke calls a private handler.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IdAdmin.Tests
{
    // 各テストは idadmin.ini と .cfg のない状態から始める
    public abstract class TestFiles
    {
        protected static readonly string ExeDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        protected static readonly string IniFile = Path.Combine(ExeDir, "idadmin.ini");
        /// <summary>
        /// The cfg name is the executable's file name, lower-cased, with .cfg.
        /// </summary>
        protected static readonly string CfgFile = Path.Combine(ExeDir, Path.GetFileNameWithoutExtension(Application.ExecutablePath).ToLower() + ".cfg");

        protected TestFiles()
        {
            File.Delete(IniFile);
            File.Delete(CfgFile);
        }

        // 次の起動と同じく、新しい CAdmin でファイルを読み直す
        protected static CAdmin ReadBack()
        {
            CAdmin pAdmin = new CAdmin();
            pAdmin.ReadIdAdmins();
            return pAdmin;
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls recursively and returns the first match. If no control has
            // the name, indexing the empty array throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        protected static void Invoke(object target, string method)
        {
            // Calls a private instance handler with a null sender and EventArgs.Empty, as a click
            // on it would.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }
    }
}
