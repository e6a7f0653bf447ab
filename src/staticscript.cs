/*
 * A single static flag, false at start, that any code can read or set.
 */
using UnityEngine;

public class staticscript : MonoBehaviour {
	public static bool goStatic = false;
}
