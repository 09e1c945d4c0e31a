using UnityEngine;

/// <summary>
/// Das spielbare Komplement der Powerups.
/// </summary>
public class CollectablePowerup : MonoBehaviour {

    /// <summary>
    /// Das Powerup, das vergeben wird.
    /// </summary>
	[SerializeField]
	private AbstractPowerup RewardPowerupPrefab;
	
    /// <summary>
    /// Der Renderer, der im Bild angezeigt wird.
    /// </summary>
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    private Vector3 initalScale;
    private Vector3 initalPosition;
    private Transform myTransform;
	
    /// <summary>
    /// Der Klang beim einsammeln der Kugel.
    /// </summary>
    private AudioSource collectAudio;

    /// <summary>
    /// Bestimmt die Verfügbarkeit des Collectables.
    /// </summary>
    private bool available = true;

    private void Start() {
        myTransform = transform;
        initalScale = myTransform.localScale;
        initalPosition = myTransform.localPosition;
        collectAudio = GetComponent<AudioSource>();
        // The icon comes from the prefab, so the collectable always shows what it gives.
        spriteRenderer.sprite = RewardPowerupPrefab.Icon;
    }


    /// <summary>
    /// Was passieren soll beim einsammeln der Kugel.
    /// </summary>
    /// <param name="other">Der Collider im Spiel.</param>
    private void OnTriggerEnter2D(Collider2D other) {
        // Wenn das Powerup schon eingesammelt wurde, ignoriere die Kollision.
        if (!available) return;

        PowerupInventory player = other.GetComponent<PowerupInventory>();
        // The Colliding Object was a Player
        if (player != null) {
            // A player who already holds a powerup does not collect it, and it stays available.
            if (player.HasAPowerup) return;

            // Flies up two units while shrinking; the final zero scale makes sure it stays
            // invisible.
            Go.to(myTransform, 0.4f, new GoTweenConfig().position(transform.position + Vector3.up * 2).scale(Vector3.one * 0).setEaseType(GoEaseType.ExpoIn).onComplete(a => myTransform.localScale = Vector3.zero));
            RewardPlayerWithPowerup(player);
            // Marked used right away so a second collider in the same frame cannot collect it too.
            available = false;

            // Spiele den Kugellaut ab.
            if (collectAudio != null)
                collectAudio.Play();
        }
    }

    /// <summary>
    /// Gets this Effect used by the player
    /// </summary>
    /// <param name="player">Player.</param>
    private void RewardPlayerWithPowerup(PowerupInventory player) {
        // The copy attaches itself to the player through AssignOwner.
        AbstractPowerup Reward = Instantiate(RewardPowerupPrefab);
        Reward.AssignOwner(player);
    }
}
