/*
 * Puts path building, directory and file checks, a copy with an overwrite flag, whole-file text
 * reads and writes, and a Close behind one interface.
 */
namespace SYMETRO.SaveX
{
    /// <summary>
    /// The file operations SaveFileX needs.
    /// </summary>
    public interface IFileSystem
    {
        void DeleteFile(string path);
        void CopyFile(string path, string backupPath, bool overwrite);
        bool FileExists(string path);
        void CreateDirectory(string directoryName);
        bool DirectoryExists(string directoryName);
        string PersistentPath(string baseFolder, string fileName);
        string ReadFileStream(string path);
        void WriteTextToFile(string savePath, string text);
        void Close();
    }
}
