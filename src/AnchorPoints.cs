/*
 * Adapts one object to the screen's aspect ratio once, in Start, by comparing it with an 854×480
 * reference. Depending on typeAnchor it stretches the scale, moves the x position about a fixed x,
 * or does both. Later resolution changes are not followed, and a typeAnchor value that matches no
 * branch leaves the object untouched.
 */
using UnityEngine;

public class AnchorPoints : MonoBehaviour {

    public TypeAnchor typeAnchor;


    [SerializeField]
    private float disCameraView = 28.79111f;

    [SerializeField]
    private float widthDefault = 854;
    [SerializeField]
    private float heightDefault = 480;

    [SerializeField]
    private float heighSprite = 4.48f;

    void Start() {
        float widthCurrent = Screen.width;
        float heightCurrent = Screen.height;

        // Current aspect ratio divided by the reference one: for 2340×1080 it is
        // (480·2340)/(1080·854) ≈ 1.218, and for 1920×1080 it is about 0.999.
        float mediate = (heightDefault * widthCurrent) / (heightCurrent * widthDefault);

        if (typeAnchor == TypeAnchor.OutlineImange)
        {
            Vector3 scaleDefault = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(scaleDefault.x * mediate, scaleDefault.y, scaleDefault.z);
        }
        else if (typeAnchor == TypeAnchor.PointAnchor)
        {
            Vector3 posDefault = gameObject.transform.position;

            float posX = posDefault.x - disCameraView;
            // Example: a point 10 units right of disCameraView ends up 10 × 1.218 ≈ 12.18 units
            // right of it on a 1.218 screen.
            posX = posX * mediate;

            gameObject.transform.position = new Vector3(disCameraView + posX, posDefault.y, posDefault.z);
        }
        else if (typeAnchor == TypeAnchor.PointAnchorReverse)
        {
            Vector3 posDefault = gameObject.transform.position;

            float posX = posDefault.x - disCameraView;
            // Divides instead of multiplying, so the offset shrinks on wider screens; the result
            // is then shifted right by 0.2.
            posX = posX / mediate;
            gameObject.transform.position = new Vector3(disCameraView + posX + 0.2f, posDefault.y, posDefault.z);

        }
        else if (typeAnchor == TypeAnchor.Scale)
        {
            Vector3 scaleDefault = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(scaleDefault.x * mediate, scaleDefault.y * mediate, scaleDefault.z);
        }
        else if (typeAnchor == TypeAnchor.ScaleAndPointAnchor)
        {
            Vector3 posDefault = gameObject.transform.position;

            float posX = posDefault.x - disCameraView;
            posX = posX * mediate;

            gameObject.transform.position = new Vector3(disCameraView + posX, posDefault.y, posDefault.z);

            posDefault = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(posDefault.x * mediate, posDefault.y * mediate, posDefault.z);
        }
        else if (typeAnchor == TypeAnchor.ScaleAndPointAnchorX)
        {
            Vector3 posDefault = gameObject.transform.position;

            float posX = posDefault.x - disCameraView;
            posX = posX * mediate;

            // Lowers y by half the height gained from scaling: with 4.48 and 1.218 the shift is
            // (4.48 − 5.457)/2 ≈ −0.49.
            gameObject.transform.position = new Vector3(disCameraView + posX, posDefault.y + (heighSprite - heighSprite * mediate) / 2, posDefault.z);

            posDefault = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(posDefault.x * mediate, posDefault.y * mediate, posDefault.z);
        }
    }
}
