// Stand-in for the .NET Micro Framework deployment engine (its debugger engine), written for this
// project. Instead of opening a debug link to a board, an Engine reads and sets the mode of a
// board held in memory by MFDeployTool.Boards.
using MFDeployTool;

namespace Microsoft.SPOT.Debugger
{
    /// <summary>
    /// Where an engine talks to. One made by the caller names no board.
    /// </summary>
    public class PortDefinition
    {
        internal Board Board;
    }

    public class Engine
    {
        private readonly PortDefinition m_port;

        public Engine(PortDefinition pd)
        {
            m_port = pd;
        }

        /// <summary>
        /// Nothing to open: the board is in memory.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// True while the board runs its firmware, false in TinyBooter or with no board.
        /// </summary>
        public bool IsConnectedToTinyCLR
        {
            get
            {
                Board board = m_port == null ? null : m_port.Board;
                if (board == null)
                {
                    return false;
                }
                lock (Boards.Sync)
                {
                    return !board.InTinyBooter;
                }
            }
        }

        /// <summary>
        /// Returns the board to its firmware. False with no board.
        /// </summary>
        public bool ExecuteMemory(uint address)
        {
            Board board = m_port == null ? null : m_port.Board;
            if (board == null)
            {
                return false;
            }
            lock (Boards.Sync)
            {
                board.InTinyBooter = false;
            }
            return true;
        }
    }
}
