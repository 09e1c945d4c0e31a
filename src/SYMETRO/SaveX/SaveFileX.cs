using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


namespace SYMETRO.SaveX
{
    /// <summary>
    /// Keeps every entry in memory and writes the whole set as XML on Save. Nothing reaches disk
    /// until Save is called, except an empty file created on first load.
    /// </summary>
    public class SaveFileX : IPlayerPrefs, IClosableSaveFile
    {
        private readonly IFileSystem fileSystem = new StandardUnityFileSystem();
        private readonly SerializableSaveFile saveFile;
        private readonly string savePath;
        /// <summary>
        /// Lookup cache rebuilt from saveFile.Entries after every change. Reads go through this
        /// cache, writes go to the entry list.
        /// </summary>
        private IDictionary<string, string> saveFileDictionary;

        public SaveFileX(string fileName, string baseFolder = null)
        {
            savePath = fileSystem.PersistentPath(baseFolder, fileName);
            saveFile = load(savePath);
            // The constructor never throws on a corrupt file, because load falls back to the tmp
            // file, then the backup, then a fresh file.
            refreshLookup();
        }

        public void Close()
        {
            fileSystem.Close();
        }

        public bool HasKey(string key)
        {
            return saveFileDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Note that deleted keys are still backed up and can be restored with an external tool!
        /// </summary>
        public void DeleteKey(string key)
        {
            saveFile.DeleteKey(key);
            refreshLookup();
        }

        /// <summary>
        /// Note that deleted keys are still backed up and can be restored with an external tool!
        /// </summary>
        public void DeleteAll()
        {
            // The backup file keeps the old entries until a later successful load copies over it.
            saveFile.Entries.Clear();
            refreshLookup();
        }

        public void Save()
        {
            save(saveFile);
        }

        public void SetInt(string key, int val)
        {
            set(key, val);
        }

        public void SetLong(string key, long val)
        {
            set(key, val);
        }

        public void SetString(string key, string val)
        {
            set(key, val);
        }

        public void SetFloat(string key, float val)
        {
            set(key, val);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            if (!saveFileDictionary.ContainsKey(key)) return defaultValue;
            // A stored value that does not parse yields the default rather than throwing.
            return int.TryParse(saveFileDictionary[key], out var outInt) ? outInt : defaultValue;
        }

        public long GetLong(string key, long defaultValue = 0)
        {
            if (!saveFileDictionary.ContainsKey(key)) return defaultValue;
            return long.TryParse(saveFileDictionary[key], out var outLong) ? outLong : defaultValue;
        }

        public string GetString(string key, string defaultValue = "")
        {
            return !saveFileDictionary.ContainsKey(key) ? defaultValue : saveFileDictionary[key];
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            if (!saveFileDictionary.ContainsKey(key)) return defaultValue;
            return float.TryParse(saveFileDictionary[key], out var outFloat) ? outFloat : defaultValue;
        }

        // refresh lookup after xml changed
        private void refreshLookup()
        {
            // ToDictionary throws on duplicate keys, so the entry list must never hold the same
            // key twice. set keeps that rule by updating in place.
            saveFileDictionary = saveFile.Entries.ToDictionary(s => s.Key, s => s.Value);
        }

        private void set<T>(string key, T val)
        {
            // only allow primary data types to be serialized.
            var serializedData = val.ToString();
            if (!saveFileDictionary.ContainsKey(key))
                saveFile.Entries.Add(new Entry(key, serializedData));
            else
                saveFile.Entries.First(s => s.Key == key).Value = serializedData;
            refreshLookup();
        }

        private static XmlSerializer createXmlSerializerForSaveFile()
        {
            return new XmlSerializer(typeof(SerializableSaveFile));
        }

        private SerializableSaveFile load(string path)
        {
            // ensure base folder exists, otherwise create
            var folderPath = Path.GetDirectoryName(path);
            if (!fileSystem.DirectoryExists(folderPath))
            {
                Debug.Log("Creating base directory");
                fileSystem.CreateDirectory(folderPath);
            }

            // Logs whether the file exists before loading, for diagnosis only.
            Debug.Log(fileSystem.FileExists(path));

            if (!fileSystem.FileExists(path))
            {
                // if there's no savefile, create an empty one
                Debug.Log("Creating fresh savefile");
                var saveFileStructure = new SerializableSaveFile();
                // save writes to savePath, not to path. The two are equal only because load is
                // always called with savePath.
                save(saveFileStructure);
                Debug.Log(fileSystem.FileExists(path));
                return saveFileStructure;
            }

            var serializer = createXmlSerializerForSaveFile();

            // else proceed to create savefile object by reading from disk
            var backupFilePath = path + ".back";


            try
            {
                Debug.Log("Try reading file");
                SerializableSaveFile saveFile;
                var xml = fileSystem.ReadFileStream(path);
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    Debug.Log(reader);
                    saveFile = serializer.Deserialize(reader) as SerializableSaveFile;
                }

                // if loading was successful, backup current file. A backup that cannot be written
                // leaves the good file loaded.
                try
                {
                    fileSystem.CopyFile(path, backupFilePath, true);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }

                // A tmp file left by a failed save holds newer data than the file that stayed
                // readable: it is restored below, with this file now the backup.
                if (fileSystem.FileExists(path + ".tmp"))
                    throw new IOException("Newer tmp file found");
                return saveFile;
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
                // if loading throws an error:
                //      - check if an existing .tmp file is present
                //      - check if an existing .back file is present
                //      - else delete and create new savefile structure

                var tmpFilePath = path + ".tmp";
                // Recovery order is tmp first, then backup, then deletion. A tmp file means the
                // last save could not write the main file, so it is the newest data.
                if (fileSystem.FileExists(tmpFilePath))
                {
                    // restore the .tmp file. The tmp file might have thrown errors also
                    fileSystem.CopyFile(tmpFilePath, path, true);
                    // The tmp file is removed so that a broken tmp cannot be restored again on the
                    // next pass.
                    fileSystem.DeleteFile(tmpFilePath);
                }
                else if (fileSystem.FileExists(backupFilePath))
                {
                    // restore the backup file. The backup file might have thrown errors also, so it
                    // is removed like the tmp file; a good one is written back on the next pass.
                    fileSystem.CopyFile(backupFilePath, path, true);
                    fileSystem.DeleteFile(backupFilePath);
                }
                else
                {
                    // delete file and start over!
                    fileSystem.DeleteFile(path);
                }

                // try again => will create new file
                return load(path);
            }
        }

        private void save(SerializableSaveFile saveFileContent)
        {
            var serializer = createXmlSerializerForSaveFile();

            var xmlBuilder = new StringBuilder();
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                OmitXmlDeclaration = true,
                NewLineOnAttributes = true
            };
            using (var writer = XmlWriter.Create(xmlBuilder, settings))
            {
                serializer.Serialize(writer, saveFileContent);
            }

            // If writing the main file fails, the content goes to the tmp file, and load prefers
            // that file when recovering.
            var tempPath = savePath + ".tmp";

            try
            {
                fileSystem.WriteTextToFile(savePath, xmlBuilder.ToString());
                // A tmp file left over from an earlier failed save is removed once the main file
                // is written.
                fileSystem.DeleteFile(tempPath);
            }
            catch (System.Exception)
            {
                //Android IO restriction
                fileSystem.WriteTextToFile(tempPath, xmlBuilder.ToString());
            }
        }
    }


    public class StandardUnityFileSystem : IFileSystem
    {
        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void CopyFile(string path, string backupPath, bool overwrite)
        {
            File.Copy(path, backupPath, overwrite);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void CreateDirectory(string directoryName)
        {
            Directory.CreateDirectory(directoryName);
        }

        public bool DirectoryExists(string directoryName)
        {
            return Directory.Exists(directoryName);
        }

        public string PersistentPath(string baseFolder, string fileName)
        {
            // A null baseFolder falls back to Unity's persistent data path, for example
            // "<persistentDataPath>/save.xml".
            return (baseFolder ?? Application.persistentDataPath) + "/" + fileName;
        }

        public string ReadFileStream(string path)
        {
            return File.ReadAllText(path);
        }

        public void WriteTextToFile(string savePath, string text)
        {
            // CreateText overwrites an existing file.
            using (var file = File.CreateText(savePath)) file.Write(text);
        }

        public void Close()
        {
        }
    }
}
