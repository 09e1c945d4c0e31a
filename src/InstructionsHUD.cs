using UnityEngine;
using UnityEngine.UI;
using SYMETRO.SaveX;

/// <summary>
/// Kommt Ingame als Instruction.
/// </summary>
public class InstructionsHUD : AbstractGUIScreen {
    /// <summary>
    /// Speicherschlüssel für die Anzahl der gezeigten Anleitungen.
    /// </summary>
    private const string TIMES_INSTRUCTIONS_SHOWED_KEY = "times_showed_instructionsv2";

    /// <summary>
    /// Das Textfeld.
    /// </summary>
    [SerializeField]
    private Text text;

    /// <summary>
    /// Wie oft die Anleitung gezeigt wird. Ab dabei wird sie nicht mehr angezeigt.
    /// </summary>
    public int gamesUntilNoInstructions = 2;

    /// <summary>
    /// Das InGame-GUI, mit dem das InstructionsHUD zusammenspielt.
    /// </summary>
    private InGameGUI inGameGUI;

    /// <summary>
    /// Zeigt an, ob die Anleitung schon einmal gezeigt wurde.
    /// </summary>
    private bool showedInstructions;

    /// <summary>
    /// Zeigt an, ob die Steuerung schon gezeigt wurde.
    /// </summary>
    private bool showedJumpInstructions;

    /// <summary>
    /// Zeitpunkt, an dem die Anzeige gestartet wird.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Sprungverwaltung des Spielers als Referenz, um Spiler-Null zu merken. 
    /// </summary>
    private JumpOnTap jump;

    /// <summary>
    /// Input des Spielers.
    /// </summary>
    private BallInput ballInput;

    /// <summary>
    /// Die Zeit, als die Swipe-Eingabehinweise angezeigt wurden.
    /// <para>Solange die Hinweise noch nicht angezeigt wurden, ist dieser Wert 0.</para>
    /// <para>Wird der Ball danach nach unten bewegt, wird dieser Wert auf einen sehr großen Wert gesetzt.</para>
    /// </summary>
    private float timeShowedSwipeInstructions;

    /// <summary>
    /// Gibt an, ob die Instruktionen von spielerseite gerade eingesehen werde, oder ob das Spiel schon vorbei ist.
    /// </summary>
    public bool InstructionVisible;

    /// <summary>
    /// Suffix für den Loca-Key.
    /// </summary>
    private string suffix {
        get {
            return string.Empty;
        }
    }

    protected override void beforeShow() {
        base.beforeShow();
        InstructionVisible = true; 
    }

    protected override void afterHide() {
        base.afterHide();
        InstructionVisible = false;
    }

    /// <summary>
    /// Erledigt die Initialisierung des Objekts.
    /// </summary>
    private void Start() {
        // Start needs a player with JumpOnTap and BallInput in the scene, otherwise the lookups
        // below throw.
        KeepItRollingPlayer player = FindObjectOfType<KeepItRollingPlayer>(); 
        jump = player.GetComponent<JumpOnTap>();
        ballInput = player.GetComponent<BallInput>();
        // Merke dir das InGame-GUI, damit die Steuerung ausgeblendet werden kann.
        inGameGUI = FindObjectOfType<InGameGUI>();

        startTime = Time.time;
        // The swipe-down handler is subscribed before the show/hide decision, so it stays attached
        // even when the instructions are switched off.
        ballInput.OnTriggerDown += HandleOnSwipeDown;

        // The counter only goes up once the final step in Update is reached, so a game left during
        // the hints does not count as a shown run.
        int count = SaveFactory.SaveFile.GetInt(TIMES_INSTRUCTIONS_SHOWED_KEY, 0);

        // Wenn die Instruktionen noch benötigt werden, leg los.
        if (count < gamesUntilNoInstructions && !NextGameMode.Instance.Multiplayer) {
            // The in-game controls are hidden while the hints run; they come back only after the
            // last step.
            inGameGUI.hide(true,0);
        // Ansonsten schalte die Instruktionen aus.
        } else {
            this.enabled = false;
            hide(true, 0);
        }
    }

    private void HandleOnSwipeDown() {
        // A swipe only counts after the move-down hint has appeared; until then the value stays 0.
        if (timeShowedSwipeInstructions != 0) {
            // Setting the value very high makes Time.time minus it negative, so the two-second
            // wait after the hint never ends and the jump phase stays open until the six-second
            // window runs out.
            timeShowedSwipeInstructions = float.MaxValue / 2f;
        }
    }

    /// <summary>
    /// Zeigt die Anleitung Schritt für Schritt an.
    /// </summary>
    private void Update() {
        if (showedInstructions) {
            return;
        }

        // Multiplayer can be set after Start, so it is checked every frame as well.
        if (NextGameMode.Instance.Multiplayer) {
            showedInstructions = true;
            hide(true, 0f);
            return;
        }

        // First, for 6 seconds, the text 'tap to jump' is shown on the ui
        if (!showedJumpInstructions && (Time.time - startTime) < 6) {
            show(true, 0);
            if (jump.jumpedAmount == 0) {
                setInstructions(Loca.Get("instructions/jump"+ suffix));

            } else if (jump.jumpedAmount == 1) {
                setInstructions(Loca.Get("instructions/double_jump" + suffix));
            }else if (jump.jumpedAmount >= 2){
                // The move-down hint is set only once; later frames just wait two seconds after
                // it.
                if (timeShowedSwipeInstructions == 0) {
                    setInstructions(Loca.Get("instructions/move_down" + suffix));
                    timeShowedSwipeInstructions = Time.time;
                } else if((Time.time - timeShowedSwipeInstructions) > 2) {
                    showedJumpInstructions = true;
                }
            }
        } else if((Time.time - startTime) < 10) {
            show(true, 0);
            setInstructions(Loca.Get("instructions/dash" + suffix));
        } else {
            // Runs once, because showedInstructions stops Update from the next frame on.
            show(true, 0);
            setInstructions(Loca.Get("instructions/never_stop_and_so"));
            showedInstructions = true;
            // schreibe, dass die Instruktionen einmal gezeigt wurden.
            SaveFactory.SaveFile.SetInt(TIMES_INSTRUCTIONS_SHOWED_KEY, SaveFactory.SaveFile.GetInt(TIMES_INSTRUCTIONS_SHOWED_KEY, 0) + 1);
            // zeige die Steuerung nach drei Sekunden an und verstecke die Instruktionen.
            inGameGUI.show(false, 3f);
            // Both use the same three-second delay, so the controls come back just as the hint
            // goes away.
            hide(false, 3f);
        }
    }

    /// <summary>
    /// Setzt die Instructionen.
    /// </summary>
    /// <param name="t">Der Text für die Instruktionen.</param>
    /// <param name="force">Wird nicht ausgewertet.</param>
    public void setInstructions(string t, bool force = false) {
        // The optional force parameter is ignored; the text is always replaced, with a smaller
        // "instructions" header line above it.
        text.text = "<size=12>" + Loca.Get("instructions/instructions") + ":</size>\n" + t;
    }
}
