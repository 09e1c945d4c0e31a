/*
 * Coalesces save requests: any number of RequestSave calls in one frame only set a flag, and
 * LateUpdate then runs a single Save on SaveFactory.SaveFile.
 */
using UnityEngine;

namespace SYMETRO.SaveX {
    public class BatchSaver : MonoBehaviour {
        private bool saveRequested = false;


        public void RequestSave() {
            this.saveRequested = true;
        }


        private void LateUpdate() {
            if (this.saveRequested) {
                this.saveRequested = false;
                this.save();
            }
        }

        private void save() {
            SaveFactory.SaveFile.Save();
        }
    }
}
