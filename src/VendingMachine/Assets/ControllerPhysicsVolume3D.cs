/*
 * Component carrying one ControllerParameter3D, so gravity settings can be set per object.
 */
using UnityEngine;

public class ControllerPhysicsVolume3D : MonoBehaviour
{
    public ControllerParameter3D Parameter;
}
