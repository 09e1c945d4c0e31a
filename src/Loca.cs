using System;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Diese Klasse regelt alles, was mit der Übersetzung zu tun hat, natürlich in Interaktion mit I2. 
/// </summary>
public static class Loca {

    /// <summary>
    /// Gibt den Übersetzten Wert zu einem Key. Wird der Key nicht gefunden wird ein "!KEY" zurückgegeben.
    /// </summary>
    /// <param name="key">Der Schlüssel des gesuchten Strings.</param>
    /// <returns>Der Gesuchte String.</returns>
    public static string Get(string key) {
        // A missing or empty translation comes back as "!" plus the key, so gaps show up on
        // screen.
        string result = I2.Loc.LocalizationManager.GetTranslation(key);

        return string.IsNullOrEmpty(result) ? ("!" + key) : result;
    }

    /// <summary>
    /// Sucht, ob ein key bekannt ist, oder nicht.
    /// </summary>
    /// <param name="key">Der Schlüssel, der gesucht wird.</param>
    /// <returns>Gibt zurück, ob die Zeichenkette unter gegebener Ressourcenkey gefunden wurde.</returns>
    public static bool exists(string key) {
        string result = I2.Loc.LocalizationManager.GetTranslation(key);

        // Uses the same test as Get, so an empty translation also counts as missing.
        return !string.IsNullOrEmpty(result);
    }
}
