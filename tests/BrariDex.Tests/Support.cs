using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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

        public void Dispose()
        {
            if (Window != null) Window.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        /// <summary>Runs work on a worker while pumping this thread's messages (the work Invokes into the UI).</summary>
        public static void RunPumping(Action work, int seconds)
        {
            Exception error = null;
            Thread t = new Thread(() => { try { work(); } catch (Exception e) { error = e; } });
            t.IsBackground = true;
            t.Start();
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (t.IsAlive && DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (t.IsAlive) throw new TimeoutException("worker still running after " + seconds + " s");
            if (error != null) throw new Exception("worker failed", error);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
