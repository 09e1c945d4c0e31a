/*
 * An empty component marked to run in edit mode; it has no members of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour
{

}
