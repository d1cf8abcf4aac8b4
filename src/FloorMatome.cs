/*
 * Component holding serialized references: kaidanTF, the kabeSR sprite renderer and a FloorNum
 * component.
 */
using UnityEngine;

public class FloorMatome : MonoBehaviour
{
    [Space()]
    public Transform kaidanTF;
    public SpriteRenderer kabeSR;
    public FloorNum floorNum;
}
