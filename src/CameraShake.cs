/*
 * Shakes the attached transform by setting its local rotation to random pitch and yaw offsets each
 * frame until a countdown runs out, then resets it to identity. ShakeCamera stores the strength
 * and time and starts the coroutine only if one isn't already running. A call during a shake
 * replaces the remaining time instead of adding to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public static CameraShake instance;
    private float shakeAmount;
    private float shakeDuration;
    private bool isRunning;

    void Awake () {
        instance = this;
    }
    void Start () {
    }
    public void ShakeCamera (float amount, float duration) {
        shakeAmount = amount;
        shakeDuration = duration;
        if (!isRunning) {
            StartCoroutine (Shake ());
        }
    }
    IEnumerator Shake () {
        isRunning = true;
        // Ends once the remaining time drops to 0.01 or below; for example, a duration of 0.4 at
        // 60 fps lasts about 24 frames.
        while (shakeDuration > 0.01f) {
            Vector3 rotationAmount = Random.insideUnitSphere * shakeAmount;
            // Zeroing z removes roll, so each axis left gets a random offset of up to the shake
            // amount in degrees.
            rotationAmount.z = 0f;
            shakeDuration -= Time.deltaTime;

            transform.localRotation = Quaternion.Euler (rotationAmount);
            yield return null;
        }
        transform.localRotation = Quaternion.identity;
        isRunning = false;
    }

}
