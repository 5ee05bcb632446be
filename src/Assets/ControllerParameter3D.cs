/*
 * Serializable gravity settings: a scalar default and a vector, both pointing down.
 */
using UnityEngine;

[System.Serializable]
public class ControllerParameter3D
{
    public float defaultGravity = -100f;
    public Vector3 gravityVector = new Vector3(0f, -300f, 0f);
}
