using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BrariDex;

namespace BrariDex.Tests
{
    /// <summary>
    /// A temp folder with its own boards file loaded into the stand-in engine, and the main window.
    /// </summary>
    internal sealed class Bench : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "braridex-" + Guid.NewGuid().ToString("N"));
        public readonly string BoardsFile;
        public TinyConfiguaration Window;
        private const string SdkKey = @"SOFTWARE\Wow6432Node\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";
        private bool sdk;

        public Bench(params string[] boards)
        {
            Directory.CreateDirectory(Dir);
            BoardsFile = Path.Combine(Dir, "boards.txt");
            SetBoards(boards);
            MFDeployTool.Boards.Load(BoardsFile);
        }

        /// <summary>"Plugs" boards in or out: the engine re-reads the file on every listing.</summary>
        public void SetBoards(params string[] boards)
        {
            File.WriteAllLines(BoardsFile, boards);
        }

        public TinyConfiguaration Open()
        {
            Window = new TinyConfiguaration();
            Window.Show();
            Application.DoEvents();
            return Window;
        }

        /// <summary>
        /// Registers Dir + tail in Mono's HKLM as the SDK's assemblies folder (the updaters cut the
        /// tail off); Dispose takes it away. Refuses where a real SDK is registered.
        /// </summary>
        public void RegisterSdk(string tail)
        {
            if (!Environment.Is64BitOperatingSystem) throw new PlatformNotSupportedException("the key is the 64-bit one");
            string before = NETUtil.AccessRegister.FindRegisterValue(SdkKey, 0);
            if (before != null && !before.Contains("braridex-")) throw new InvalidOperationException("an SDK is registered: " + before);
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(SdkKey))
            {
                k.SetValue("", Dir + tail);
                k.Flush(); // else Mono's delayed save may bring the key back after the delete
            }
            sdk = true;
        }

        public void Dispose()
        {
            if (Window != null) Window.Dispose();
            if (sdk) Registry.LocalMachine.DeleteSubKeyTree(SdkKey, false);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        /// <summary>Runs work on a worker while pumping this thread's messages (the work Invokes into the UI).</summary>
        public static void RunPumping(Action work, int seconds)
        {
            Exception error = null;
            Thread t = new Thread(() => { try { work(); } catch (Exception e) { error = e; } });
            t.IsBackground = true;
            t.Start();
            PumpUntil(() => !t.IsAlive, seconds);
            if (error != null) throw new Exception("worker failed", error);
        }

        /// <summary>Pumps this thread's messages until done holds (the pages' workers Invoke into the UI).</summary>
        public static void PumpUntil(Func<bool> done, int seconds)
        {
            for (DateTime end = DateTime.UtcNow.AddSeconds(seconds); !done(); Thread.Sleep(10))
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("not done after " + seconds + " s");
                Application.DoEvents();
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
