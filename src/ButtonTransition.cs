/*
 * Switches off the Button's built-in transition and fires the Animator's Normal trigger once at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTransition : MonoBehaviour {

    readonly int animId = Animator.StringToHash("Normal");

	void Start () {
        var button = GetComponent<Button>();
        button.transition = Selectable.Transition.None;
        GetComponent<Animator>().SetTrigger(animId);
    }
}
