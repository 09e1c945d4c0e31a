using UnityEngine;
using System.Collections;

public class FitTextMeshInBounds : MonoBehaviour {

	public Vector2 size = Vector3.zero;

	private TextMesh textMesh;

	private string lastKnownText;

	void Start () {
		textMesh = GetComponent<TextMesh>();
		if(textMesh == null){
			Debug.LogWarning("FitTextMeshInBounds awaits TextMesh, but no TextMesh found");
			Destroy(this);
			return;
		}
		checkAndAdjust();
	}

	void Update(){
			

		checkAndAdjust();
	}

	IEnumerator doCheck(){
		
		while(true){
			checkAndAdjust();
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Resizes on text change or when the bounds exceed size in either axis.
	/// </summary>
	void checkAndAdjust(){
		Bounds bounds = getTextBounds();
		if(lastKnownText != textMesh.text || (bounds.size.x > size.x || bounds.size.y > size.y)){
			adjustBounds(ref bounds);
		}
	}
	void adjustBounds(ref Bounds bounds){
		// A zero scale gives empty bounds, so no resizing is attempted; the loop only shrinks, never
		// grows back and stops at font size 1, where a text too large for size stays.
		if(transform.lossyScale != Vector3.zero){
			while((bounds.size.x > size.x || bounds.size.y > size.y) && textMesh.fontSize > 1){
				textMesh.fontSize--;
				bounds = textMesh.GetComponent<Renderer>().bounds;
			}
			lastKnownText = textMesh.text;
		}
	}

	Bounds getTextBounds(){

		return textMesh.GetComponent<Renderer>().bounds;
	}

}
