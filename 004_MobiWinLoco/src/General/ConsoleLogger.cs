/*
 * Keeps a rolling newline-separated log capped at its newest 1000 characters, and raises
 * ConsoleLogged after each entry so listeners can re-read it through GetConsole.
 */
namespace MobiWinLoco.General
{
    public class ConsoleLogger
    {
        public delegate void ConsoleLoggedHandler();

        private string _console;

        public event ConsoleLoggedHandler ConsoleLogged;

        public ConsoleLogger()
        {
            _console = "";
        }

        public void AddEntry(string strEntry)
        {
            _console = _console + strEntry + "\n";

            if (_console.Length > 1000)
            {
                // A 1005-character log keeps the substring from index 5, so the oldest characters
                // are dropped even in the middle of an entry.
                _console = _console.Substring(_console.Length - 1000, 1000);
            }

            ConsoleLogged?.Invoke();
        }

        public string GetConsole()
        {
            return _console;
        }
    }
}
