/*
 * Lazily creates the shared save file and an encrypting wrapper built over that same instance, so
 * both properties share one underlying store.
 */
using UnityEngine;

namespace SYMETRO.SaveX
{
    public class SaveFactory
    {
        static IPlayerPrefs _saveFile;
        static IPlayerPrefs _cryptedSaveFile;
        public static IPlayerPrefs SaveFile
        {
            get { return _saveFile ?? (_saveFile = new SaveFileX("savegame/savex.sfx", null)); }
        }
        public static IPlayerPrefs CryptedSaveFile
        {
            get { return _cryptedSaveFile ?? (_cryptedSaveFile = new CryptoDecorator(SaveFile)); }
        }

    }
}
