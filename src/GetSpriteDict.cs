/*
 * Component that only holds an Effect and a Texture reference.
 */
using UnityEngine;

public class GetSpriteDict : MonoBehaviour
{
    public Effect target;
    public Texture texture;
}
