/*
 * Shakes a transform around a given origin for a countdown time, then holds it at that origin
 * until StopShakeAnimation clears the flag.
 */
using UnityEngine;

public class ShakeAnimation : MonoBehaviour {

    private Transform shakeTransform;
    public float shake;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1;
    private bool isShake;
    private Vector3 originalPos;


    void Awake()
    {
        if (shakeTransform == null)
        {
            shakeTransform = (Transform)GetComponent(typeof(Transform));
        }
    }

	// Update is called once per frame
    void Update()
    {
        if(!isShake)
        {
            return;
        }
        if(shake > 0)
        {
            shakeTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // Example: with a shake time of 1 and a decrease factor of 2, the countdown reaches
            // zero after about half a second.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Once the countdown ends, the position is reset to originalPos every frame while
            // shaking stays enabled.
            shake = 0f;
           shakeTransform.localPosition = originalPos;
        }
	}

    public void InitShakeAnimation(float shakeAmount, float decreaseTime, Vector3 originalPos, float shakeTime)
    {
        isShake = true;
        this.shakeAmount = shakeAmount;
        decreaseFactor = decreaseTime;
        this.originalPos = originalPos;
        shake = shakeTime;
    }

    public void StopShakeAnimation()
    {
        isShake = false;
    }
}
