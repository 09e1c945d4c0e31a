using UnityEngine;

public class ForceColorOfChildren : MonoBehaviour
{

	/// <summary>
	/// The scheme.
	/// </summary>
	[SerializeField]
	private ColorSchema scheme;

	/// <summary>
	/// Gets or sets the scheme.
	/// </summary>
	/// <value>The scheme.</value>
	public ColorSchema Scheme
	{
		get{ return scheme; }
		set{ scheme = value; }
	}

	// Use this for initialization
	void Start ()
	{
		ForceColor (scheme);
	}

	/// <summary>
	/// A null argument reapplies the current scheme. With no scheme at all nothing happens.
	/// </summary>
	public void ForceColor(ColorSchema inputScheme = null)
	{
		if (inputScheme != null) {
			Scheme = inputScheme;
			Apply ();
		} else if (scheme != null) {
			Apply ();
		}
	}

	/// <summary>
	/// Applies the scheme.
	/// </summary>
	private void Apply()
	{
		AbstractColorApplier[] foundImages = GetComponentsInChildren<AbstractColorApplier> ();

		foreach (AbstractColorApplier image in foundImages) {
			image.ChangeColorSchema (scheme);
			// Disabled components are still returned by GetComponentsInChildren, so a later
			// ForceColor recolours them again.
			image.enabled = false;
		}
	}


}
