/*
 * Holds a weapon index and the zoom image that level setup gives a scope sprite.
 */
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
    public GameObject ZoomImage;
}
