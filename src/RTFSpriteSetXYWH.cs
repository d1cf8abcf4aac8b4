/*
 * Copies a sprite's world position and visible size onto a RectTransform, either from the
 * inspector button or by calling Set. The size is the sprite rect in units (pixels /
 * pixelsPerUnit), times the sprite's lossy scale, divided by this object's lossy scale; setW and
 * setH choose which dimensions are written.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class RTFSpriteSetXYWH : MonoBehaviour
{
    public SpriteRenderer targetSR;
    public RectTransform receiveRTF;
    public bool setW;
    public bool setH;

    [Button("セット")]
    public void Set()
    {

        var tSprite = targetSR.sprite;
        var trans = targetSR.transform;

        float spW1 = tSprite.rect.width / tSprite.pixelsPerUnit;
        float spH1 = tSprite.rect.height / tSprite.pixelsPerUnit;

        float spW2 = spW1 * trans.lossyScale.x;
        float spH2 = spH1 * trans.lossyScale.y;

        receiveRTF.SetPosXY(trans.transform.position);

        // Example: 200 px at 100 ppu is 2 units; a sprite scale of 1.5 makes it 3; dividing by
        // this object's scale of 0.01 gives 300.
        float spWSendU = spW2 / transform.lossyScale.x;
        float spHSendU = spH2 / transform.lossyScale.y;

        if (setW && setH)
        {
            receiveRTF.SetWH(spWSendU, spHSendU);
        }
        else
        {
            if (setW)
            {
                receiveRTF.SetW(spWSendU);
            }
            if (setH)
            {
                receiveRTF.SetH(spHSendU);
            }
        }

    }

}
