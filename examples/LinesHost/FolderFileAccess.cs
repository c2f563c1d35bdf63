/*
 * Keeps the game's text files in one folder, joining each given name to it; each method runs
 * synchronously and returns a task that is already complete.
 */
using System.IO;
using System.Threading.Tasks;

namespace Lines.Host
{
    /// <summary>
    /// The game's files, kept by name in one folder on disk.
    /// </summary>
    public class FolderFileAccess : IFileAccess
    {
        readonly string folder;

        public FolderFileAccess(string folder)
        {
            this.folder = folder;
            // Creates the folder and any missing parents, and does nothing if it exists, so later
            // reads and writes need not check for it.
            Directory.CreateDirectory(folder);
        }

        public Task<bool> ExistsAsync(string filename)
        {
            return Task.FromResult(File.Exists(Path.Combine(folder, filename)));
        }

        public Task WriteTextAsync(string filename, string text)
        {
            File.WriteAllText(Path.Combine(folder, filename), text);
            return Task.CompletedTask;
        }

        public Task<string> ReadTextAsync(string filename)
        {
            return Task.FromResult(File.ReadAllText(Path.Combine(folder, filename)));
        }
    }
}
