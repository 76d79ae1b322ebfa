using UnityEngine;
using System.Collections;

public class ShakeGO : MonoBehaviour
{
    public float duration;
    public float magnitude;
    Transform miTransform;
    // Saved by the first of overlapping shakes and restored by the last, so a later one never keeps a shaken position.
    Vector3 originalCamPos;
    int shakes;

    //Proceso de sacudida de la camara
    public bool Button;
    void Update()
    {
        // Inspector checkbox: ticking it runs one shake and clears itself the same frame.
        if (Button)
        {
            Button = false;
            ShakeIt();
        }
    }
    public void ShakeIt()
    {
        miTransform = transform;
        StartCoroutine("Shake");
    }
    public void ShakeIt(float _d, float _m)
    {
        duration = _d;
        magnitude = _m;
        miTransform = transform;
        StartCoroutine("Shake");
    }




    IEnumerator Shake()
    {

        float elapsed = 0.0f;

        if (shakes++ == 0)
            originalCamPos = miTransform.localPosition;



        // A duration of 0 or less skips the loop and only restores the position.
        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // damper stays 1 for the first 75% of duration, then falls linearly to 0, e.g. 0.875
            // of the way gives 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            // The offset replaces x and y rather than adding to them, so the shake centres on
            // local (0, 0); the saved position comes back at the end.
            miTransform.localPosition = new Vector3(x, y, originalCamPos.z);

            yield return null;
        }

        if (--shakes == 0)
            miTransform.localPosition = originalCamPos;
        yield return new WaitForEndOfFrame();
    }
}
