/*
 * Keeps a single persistent object across scene loads and, when it is destroyed, saves the shared
 * save file and closes it if that file supports closing.
 */
using UnityEngine;

namespace SYMETRO.SaveX
{
    public class SaveAndCloseFileSystemOnDestroy : MonoBehaviour {

        private static SaveAndCloseFileSystemOnDestroy Instance;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // Only this extra component is removed, not its GameObject.
                Destroy(this);
            }
        }

        void OnDestroy()
        {
            if (Instance != this) return;
            IPlayerPrefs file = SaveFactory.SaveFile;
            file.Save();
            IClosableSaveFile closable = file as IClosableSaveFile;
            if (closable != null) closable.Close();
        }
    }
}
