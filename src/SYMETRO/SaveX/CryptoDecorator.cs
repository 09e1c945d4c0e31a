/*
 * Obscures stored preferences by replacing each key with its Base64 SHA-1 hash and each value with
 * an encrypted string, optionally scrambled per character first. Numbers are stored as their
 * ToString text through SetString and parsed back by the typed getters, which return the default
 * when parsing fails. Each operation forwards to the wrapped IPlayerPrefs only after this
 * transformation, so callers keep using plain keys.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;


namespace SYMETRO.SaveX
{
    public partial class CryptoDecorator : AbstractSaveXDecorator {

        private readonly string key;
        private readonly bool useXor;

        public CryptoDecorator(IPlayerPrefs input) : this(input, "<ENCRYPTION_KEY>", true) {}
        public CryptoDecorator(IPlayerPrefs input, string key, bool xor) : base(input) {
            this.key = key;
            this.useXor = xor;
        }

        /// <summary>
        /// The SHA-1 instance is created on first use and then shared by every CryptoDecorator
        /// through the static field.
        /// </summary>
        public static string Sha1Hash(string stringToHash) {
            if (sha1 == null) {
                sha1 = new SHA1Managed();
            }
            return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(stringToHash)));
        }

        private static SHA1Managed sha1;



        string cryptedKey(string key) {
            return Sha1Hash(key);
        }

        public override bool HasKey(string key) {
            return this.input.HasKey(cryptedKey(key));
        }

        public override void DeleteKey(string key) {
            this.input.DeleteKey(cryptedKey(key));
        }

        public override void DeleteAll() {
            this.input.DeleteAll();
        }

        public override void Save() {
            this.input.Save();
        }


        public override void SetInt(string key, int val) {
            SetString(key, val.ToString());
        }

        public override void SetLong(string key, long val) {
            SetString(key, val.ToString());
        }

        /// <summary>
        /// The inverse of GetString: per char add, then XOR, then encrypted with the entry's own
        /// password and stored under the hashed key.
        /// </summary>
        public override void SetString(string key, string val) {
            var cryptedKey = this.cryptedKey(key);
            if (this.useXor) {
                var xor = computeXorOperand(cryptedKey);
                var ad = computePlusOperand(xor);
                // Each char has ad added, is XORed with xor and is cast back to char, so the
                // arithmetic wraps to 16 bits; GetString undoes it by XOR and then subtraction.
                val = new string(val.Select(c => (char)(xor ^ (char)(c + ad))).ToArray());
            }
            // The password mixes the hashed key with this instance's key string, so each entry
            // gets its own password.
            this.input.SetString(cryptedKey, Helper.EncryptString(val, this.encryptionPW(cryptedKey)));
        }

        string encryptionPW(string key) {
            return Sha1Hash(key + this.key);
        }

        static int computeXorOperand(string cryptedKey) {
            // Sums the char codes of the hashed key and adds its first char again; the hash is a
            // non-empty Base64 string, so index 0 exists.
            var xor = cryptedKey.Sum(c => c);
            xor += cryptedKey[0];
            return xor;
        }

        static int computePlusOperand(int xor) {
            // Keeps only the bits set in both xor and xor shifted left by one; for example, xor 6
            // (110) and 12 (1100) give 4 (100).
            return xor & (xor << 1);
        }

        public override void SetFloat(string key, float val) {
            SetString(key, val.ToString());
        }

        public override int GetInt(string key, int defaultValue = 0){
            // The default is passed as text, so a missing key parses back to defaultValue.
            var encVal = GetString(key, defaultValue.ToString());
            int val;
            var success = int.TryParse(encVal, out val);
            return success ? val : defaultValue;
        }

        public override long GetLong(string key, long defaultValue = 0) {
            var encVal = GetString(key, defaultValue.ToString());
            long val;
            var success = long.TryParse(encVal, out val);
            return success ? val : defaultValue;
        }

        public override string GetString(string key, string defaultValue = "") {
            if (!this.HasKey(key)) {
                return defaultValue;
            }
            var cryptedKey = this.cryptedKey(key);
            var cryptedValue = Helper.DecryptString(input.GetString(cryptedKey, defaultValue), this.encryptionPW(cryptedKey));

            if (this.useXor) {
                var xor = computeXorOperand(cryptedKey);
                var ad = computePlusOperand(xor);
                cryptedValue = cryptedValue.Select(c => (char)((xor ^ c) - ad)).Aggregate(string.Empty, (current, realChar) => current + realChar);
            }
            return cryptedValue;
        }


        public override float GetFloat(string key, float defaultValue = 0f) {
            var encVal = GetString(key, defaultValue.ToString());
            float val;
            var success = float.TryParse(encVal, out val);
            return success ? val : defaultValue;
        }
    }
}
