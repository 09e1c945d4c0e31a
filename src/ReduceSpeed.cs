/*
 * Each physics step pushes the attached Rigidbody2D left by force times fixedDeltaTime times 60,
 * so 0.7 at a 1/60 s step.
 */
using UnityEngine;

public class ReduceSpeed : MonoBehaviour {

    Rigidbody2D rigid;

    [SerializeField]
    float force = 0.7f;

	void Start () {
        rigid = GetComponent<Rigidbody2D>();
	}

    void FixedUpdate()
    {
        if (rigid != null)
        {
            rigid.AddForce(- Vector2.right * force * Time.fixedDeltaTime * 60, ForceMode2D.Force);
        }
    }
}
